/*
 * Holds a fixed, ordered list of sixteen UnicodeKeysList pairs. The last two pairs are both empty
 * strings, so fourteen carry characters.
 */
using System.Collections.Generic;

namespace BrailleTranslationLib.TranslationEngines.FrenchMaths.TableProperties;

public static class TableBraille1Caractere
{
	/// <summary>
	/// The field is public, static and not readonly, so other code can swap or edit the table at
	/// run time.
	/// </summary>
	public static List<UnicodeKeysList> unicodeList;

	static TableBraille1Caractere()
    {
		unicodeList = new List<UnicodeKeysList>();

		unicodeList.Add(new UnicodeKeysList("\u281A", "\u2827"));
		unicodeList.Add(new UnicodeKeysList("\u2817", "\u282F"));
		unicodeList.Add(new UnicodeKeysList("\u287F", "\u2817"));
		unicodeList.Add(new UnicodeKeysList("\u2833", "\u282E"));
		unicodeList.Add(new UnicodeKeysList("\u281D", "\u282C"));
		unicodeList.Add(new UnicodeKeysList("\u283F", "\u282A"));
		unicodeList.Add(new UnicodeKeysList("\u282E", "\u2826"));
		unicodeList.Add(new UnicodeKeysList("\u2829", "\u2823"));
		unicodeList.Add(new UnicodeKeysList("\u282D", "\u2825"));
		unicodeList.Add(new UnicodeKeysList("\u282B", "\u282D"));
		unicodeList.Add(new UnicodeKeysList("\u284B", "\u281D"));
		unicodeList.Add(new UnicodeKeysList("\u282F", "\u281B"));
		unicodeList.Add(new UnicodeKeysList("\u283F", "\u2814"));
		unicodeList.Add(new UnicodeKeysList("\u283D", "\u284B"));
		unicodeList.Add(new UnicodeKeysList(string.Empty, string.Empty));
		unicodeList.Add(new UnicodeKeysList(string.Empty, string.Empty));
	}
}
