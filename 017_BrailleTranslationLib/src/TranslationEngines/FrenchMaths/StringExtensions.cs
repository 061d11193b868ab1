/*
 * Adds a Substring taking an exclusive end index: "braille".SubstringJava(1,4) gives "rai".
 */
namespace BrailleTranslationLib.TranslationEngines.FrenchMaths;

public static class StringExtensions
{
	public static string SubstringJava(this string s, int startIndex, int endIndex)
	{
		return s.Substring(startIndex, endIndex - startIndex);
	}
}
