/*
 * Removes Duxbury macro spans from translated text and maps a position or a per-character position
 * map onto the shortened string. A span starts at char 28 and runs to the next char 31; both
 * markers and everything between them are dropped. A separate back-substitution pass applies regex
 * patterns in order, each paired with the replacement at the same index. It also maps a few
 * typographic characters to ASCII.
 */
using System.Text.RegularExpressions;
using Zaltaria.NLogger;

namespace BrailleTranslationLib.Models.Translators.Macros;
public class DuxburyMacros {

	public string              TxtG1Prefix = "&lang;1.";
	public const char          MacroStartChar = (char)28;
	public const char          MacroEndChar = (char)31;
	private static readonly string                 MacroStartString = MacroStartChar.ToString(); // "\u001C";
	/// <summary>
	/// Patterns run in list order, so longer tokens such as "&amp;textab" and the three-space run
	/// come before their prefixes "&amp;text" and two spaces.
	/// </summary>
	private static readonly Regex[]                MacroPatterns = new Regex[] {
		new(@"((?<=\\})(\s)+(?=\\)|(?<=\\[a-zA-Z]+)(\s)+(?=\\)|(?<=\p{L})(\s)+(?=\\)|(?<=\p{L})(\s)+(?=\p{P})|(?<=\$)(\s)+(?=\w)|(?<=\w)(\s)+(?=\$))"),
		new(@"(?<=\W|\b)(o|O)(\p{L})"),
		new(@"&g2\s"),
		new(@"&g1\s"),
		new(@"&jk"),
		new(@"&bg"),
		new(@"&eg"),
		new(@"&start"),
		new(@"&math"),
		new(@"&pm"),
		new(@"&disp"),
		new(@"&chem"),
		new(@"&decmath"),
		new(@"&decchem"),
		new(@"&tmath"),
		new(@"&tchem"),
		new(@"&textab"),
		new(@"&text"),
		new(@"&match"),
		new(@"&lword"),
		new(@"1&l1\b"),
		new(@"1&l1\b"),
		new(@"   "),
		new(@"  "),
		new(@"(?<=\d)(,|\.)(?=\d)")
	};

	private static readonly List< string>          MacroReplacements = new(25) { // number of match statements
		string.Empty,
		string.Empty,
		"o ",
		";",
		"`",
		",",
		"/",
		"*",
		"&",
		";",
		";",
		";",
		";",
		";",
		"(",
		")",
		"&",
		"<",
		">",
		"&",
		"`",
		";",
		"@",
		"#",
		"`"
	};

	/// <summary>
	/// A text with no char 28 comes back unchanged, even if it holds char 31.
	/// </summary>
	public static DuxburyResult FwdMacroStripper (string translation, int pos) {
		bool           macro = false;
		string newTranslation = string.Empty;

		int newPosition = 0;
		// Counts removed characters up to and including index c. In "ab", char 28, "xy", char 31,
		// "cd" with pos 6, it reaches 4 at 'c', so the new position is 2.
		int backupNumber = 0;

		if (!translation.Contains(MacroStartString)) {
			return new DuxburyResult( translation, pos);
		}

		for (int c = 0; c < translation.Length; c++) {
			char theChar = translation[c];
			if (theChar is MacroStartChar or MacroEndChar) {
				macro = theChar == MacroStartChar;
				backupNumber++;
				if (pos == c) {
					// A position on a marker, or inside a span, shifts by every removed character
					// so far, itself included.
					newPosition = pos - backupNumber;
				}
			}
			else {
				if (!macro) {
					newTranslation += theChar;
				}
				else {
					backupNumber++;
				}

				// If pos is outside the string, newPosition stays 0.
				if (pos == c) {
					newPosition = pos - backupNumber;
				}
			}
		}

		NLogger.Debug($"\tin:\t{translation}\n\tpos:\t{pos}\n\tout:\t{newTranslation}, newPosition:\t{newPosition}", "DuxburyMacros", 133);
		return new( newTranslation, newPosition);
	}

	/// <summary>
	/// Duxbury's Fwd Macro Stripper Extended
	/// </summary>
	/// <param name="translation"></param>
	/// <param name="posMap"></param>
	/// <returns></returns>
	public static DuxburyResultEx FwdMacroStripperEx( string translation, ushort[] posMap) {
		int              i;
		string newTranslation = string.Empty;
		char             c;
		List<ushort>     localList        = new List<ushort>();
		bool             macro            = false;


		if( ! translation.Contains(MacroStartString)) {
			return new( translation, posMap);
		}

		for ( i = 0; i < translation.Length; i++) {
			c = translation[i];
			ushort pos = posMap[i];
			if ( c is MacroStartChar or MacroEndChar) {
				macro = c == MacroStartChar;
			}
			else {
				if ( ! macro) {
					newTranslation += c;
					// The kept entries stay in step with newTranslation, so the returned map has
					// one entry per output character.
					localList.Add( pos);
				}
			}
		}
		NLogger.Debug($"\tin:\t{translation}\n\tout:\t{newTranslation}\n\tposMap:\t{string.Join( ",", localList)}", "DuxburyMacros", 170);
		return new (newTranslation, localList.ToArray());
	}

	private static string ReplaceMacros( string                    text) {
		// Each pattern needs a matching replacement; a length mismatch throws.
		if (MacroPatterns.Length != MacroReplacements.Count) {
			NLogger.Debug("Duxbury macros definition error: length of two arrays dont match", "DuxburyMacros", 178);
			throw new Exception();
		}

		for (int i = 0; i < MacroPatterns.Length; i++) {
			text = MacroPatterns[i].Replace(text, MacroReplacements[i]);
		}

		return text;
	}

	/// <summary>
	/// The replacement pass runs only when the text contains a macro start character.
	/// </summary>
	public static string SubstituteDuxburyMacrosBack(string                    text) =>
		!text.Contains(MacroStartString) ?
			text :
			ReplaceMacros(text);

	/// <summary>
	/// Replaces the non-breaking space, curly quotes and the horizontal bar with plain ASCII
	/// characters.
	/// </summary>
	public static string ReplaceProblematicCharacters(string                    textString) =>
		textString
			.Replace( '\u00A0', ' ')
			.Replace( '“', '"')
			.Replace( '”', '"')
			.Replace( '―', '-')
			.Replace( '‘', '\'')
			.Replace( '’', '\'');

	public class DuxburyResult{
		public DuxburyResult( string tr, int pos) {
			Translation = tr;
			Position    = pos;
		}

		public string Translation;
		public int            Position;
	}
	public class DuxburyResultEx{
		public DuxburyResultEx( string tr, ushort[] posMap) {
			Translation = tr;
			PosMap      = posMap;
		}

		public string Translation;
		public ushort[] PosMap;
	}

}
