using System.Globalization;

namespace UpdateLib.Models.Acapela
{
    /// <summary>
    /// A language of the appcast's voices, with its voices.
    /// </summary>
    public sealed class SupportedLanguage
    {
        public CultureInfo CultureInfo { get; init; }

        public IEnumerable<Voice> Voices { get; init; } = [];
    }
}
