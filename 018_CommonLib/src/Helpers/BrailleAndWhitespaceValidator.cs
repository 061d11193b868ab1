/*
 * Finds or strips every character outside an allowed set. The set is the Unicode Braille Patterns
 * block U+2800–U+28FF, whitespace, punctuation and math symbols, held in one character-class regex
 * built per instance.
 */
using System.Text.RegularExpressions;

namespace CommonLib.Helpers;

public class BrailleAndWhitespaceValidator
{
    private readonly Regex _unsupportedCharactersRegex;

    public BrailleAndWhitespaceValidator()
    {
        _unsupportedCharactersRegex = new Regex(@"[^\u2800-\u28FF\s\p{P}\p{Sm}]");
    }

    public bool ContainsUnsupportedCharacters(string text)
    {
        var matches = _unsupportedCharactersRegex.Matches(text);
        _ = matches.Count;
        return _unsupportedCharactersRegex.IsMatch(text);
    }

    public string RemoveUnsupportedCharacters(string text)
    {
        string replacedText = _unsupportedCharactersRegex.Replace(text, string.Empty);
        return replacedText;
    }
}
