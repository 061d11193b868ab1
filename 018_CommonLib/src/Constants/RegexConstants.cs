/*
 * Matches one letter, digit, whitespace, underscore or hyphen character.
 */
using System.Text.RegularExpressions;

namespace CommonLib.Constants;

public class RegexConstants
{
    public static readonly Regex LettersNumbersAndSpecialCharacters = new Regex(@"[\p{L}\d\s_\-]", RegexOptions.Compiled);
}
