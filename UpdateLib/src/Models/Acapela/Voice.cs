using CommonLib.Models;
using UpdateLib.Models.Builds;

namespace UpdateLib.Models.Acapela
{
    /// <summary>
    /// An Acapela voice of the appcast. Language is a culture name ("fr-FR").
    /// </summary>
    public sealed class Voice : Build
    {
        public string Name { get; set; } = string.Empty;

        public string Language { get; set; } = string.Empty;

        public string SampleUrl { get; set; }

        public override string GetDisplayName() => Name;

        public ReadableString ToReadableString() => new(Name);
    }
}
