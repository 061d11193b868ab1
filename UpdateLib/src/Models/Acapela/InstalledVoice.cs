using CommonLib.Models;

namespace UpdateLib.Models.Acapela
{
    /// <summary>
    /// A voice installed in the voices folder: Folder holds its files.
    /// </summary>
    public sealed class InstalledVoice
    {
        public string Name { get; init; } = string.Empty;

        public string Folder { get; init; } = string.Empty;

        public ReadableString ToReadableString() => new(Name);
    }
}
