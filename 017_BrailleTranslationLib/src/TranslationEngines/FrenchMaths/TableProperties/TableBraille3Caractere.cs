using System.Collections.Generic;

namespace BrailleTranslationLib.TranslationEngines.FrenchMaths.TableProperties;

/// <summary>
/// The three-character pairs, matched between the four- and two-character tables. No pairs of
/// this length are known, so the list is empty and leaves the text unchanged.
/// </summary>
public static class TableBraille3Caractere
{
	public static List<UnicodeKeysList> unicodeList;

	static TableBraille3Caractere()
	{
		unicodeList = new List<UnicodeKeysList>();
	}
}
