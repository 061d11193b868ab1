/*
 * Checks text against a fixed set of allowed characters and can strip everything outside it,
 * logging a warning for each offending run it finds.
 */
using Zaltaria.NLogger;
using System.Text.RegularExpressions;

namespace BrailleReaderLib.Helpers
{
    public class BrailleAndWhitespaceValidator
    {
        private readonly Regex UnsupportedCharactersRegex;

        public BrailleAndWhitespaceValidator()
        {
            // The ^ inside the brackets negates the set, and the trailing + makes each match a
            // whole run of disallowed characters, so adjacent ones are logged and removed
            // together.
            UnsupportedCharactersRegex = new Regex("[^あ-ん゜ア-ンｰ・ｦ゛ｧｨｩﾝｶﾞｳｪﾞｸｻｺｼﾞｽﾁｾﾂｿﾃﾀﾊﾟｲｴﾅﾆﾇﾎﾐﾓﾉﾔﾕﾖﾗﾚﾘﾜ０-９A-Z a-z＠・：；，．、『″”【】\\[\\]、％＋−－＝／＊°？！\\u001a\\u0009\\u0020\\u0022\\u0023\\u0025-\\u0027\\u0028\\u0029\\u002c-\\u002f\\u003a-\\u003f\\u005b-\\u005d\\u007b\\u007d]+");
        }

        public bool ContainsUnsupportedCharacters(string text)
        {
            MatchCollection matches = UnsupportedCharactersRegex.Matches(text);
            if (matches.Count > 0)
            {
                foreach (Match match in matches)
                {
                    NLogger.Warn($"Document contains an unsupported braille character: {match.Value}");
                }
            }
            // Runs the regex a second time; the result equals matches.Count > 0.
            return UnsupportedCharactersRegex.IsMatch(text);
        }

        public string RemoveUnsupportedCharacters(string text)
        {
            return UnsupportedCharactersRegex.Replace(text, string.Empty);
        }
    }
}
