/*
 * Holds a fixed list of nine pairs of single-character strings as UnicodeKeysList entries.
 */
using System.Collections.Generic;

namespace BrailleTranslationLib.TranslationEngines.FrenchMaths.TableProperties;

public static class Separateurs
{
	/// <summary>
	/// The field is public, static and not readonly, so any code can replace the list or change its
	/// entries.
	/// </summary>
	public static List<UnicodeKeysList> unicodeList;

	static Separateurs()
    {
		// The static constructor runs once, before the class is first used, so readers always see
		// the list already filled.
		unicodeList = new List<UnicodeKeysList>();

        unicodeList.Add(new UnicodeKeysList("\u2877", "\u283D"));
        unicodeList.Add(new UnicodeKeysList("\u287F", "\u283E"));
        unicodeList.Add(new UnicodeKeysList("\u287D", "\u283C"));
        unicodeList.Add(new UnicodeKeysList("\u2836", "\u284D"));
        unicodeList.Add(new UnicodeKeysList("\u281E", "\u284B"));
        unicodeList.Add(new UnicodeKeysList("\u281B", "\u284A"));
        unicodeList.Add(new UnicodeKeysList("\u2819", "\u284C"));
        unicodeList.Add(new UnicodeKeysList("\u2811", "\u2834"));
        unicodeList.Add(new UnicodeKeysList("\u282F", "\u2838"));
	}
}
