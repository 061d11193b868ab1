/*
 * Builds a fixed table that pairs single Braille pattern characters with one print character each,
 * and defines the two key–value pair types these tables use. The static constructor fills the
 * shared list once, before any member of TableUnicode is first used, so readers see all 65
 * entries. UnicodeCharKeysList holds one char-to-char pair. UnicodeKeysList holds string pairs for
 * multi-cell sequences, such as those in TableBraille4Caractere. The tables hold data only and
 * offer no search methods.
 */
namespace BrailleTranslationLib.TranslationEngines.FrenchMaths.TableProperties
{
    using System.Collections.Generic;

    /// <summary>
    /// Table squelette de traduction Français
    /// </summary>
    public static class TableUnicode
    {
        /// <summary>
        /// Ordered list of char pairs. The keys are an ASCII space followed by the 64 Braille
        /// patterns U+2800 to U+283F in code-point order, and each key appears once.
        /// </summary>
        public static List<UnicodeCharKeysList> unicodeList;

        /// <summary>
        /// Entries are appended in the order below, so position 0 is the ASCII space and position 1
        /// is the blank Braille cell.
        /// </summary>
        static TableUnicode() 
        {
            unicodeList = new List<UnicodeCharKeysList>();
            // Both the ASCII space and the blank Braille cell on the next line map to a space, so
            // the Value side is not unique: a reverse search from the start for ' ' reaches this
            // entry first.
            unicodeList.Add(new UnicodeCharKeysList(' ', ' '));
            unicodeList.Add(new UnicodeCharKeysList('⠀', ' '));
            // From here each key is the next Braille code point, up to ⠿ at U+283F. Values mix
            // letters, digits, punctuation and accented letters.
            unicodeList.Add(new UnicodeCharKeysList('⠁', 'a'));
            unicodeList.Add(new UnicodeCharKeysList('⠂', ','));
            unicodeList.Add(new UnicodeCharKeysList('⠃', 'b'));
            unicodeList.Add(new UnicodeCharKeysList('⠄', '\''));
            unicodeList.Add(new UnicodeCharKeysList('⠅', 'k'));
            unicodeList.Add(new UnicodeCharKeysList('⠆', ';'));
            unicodeList.Add(new UnicodeCharKeysList('⠇', 'l'));
            unicodeList.Add(new UnicodeCharKeysList('⠈', '^'));
            unicodeList.Add(new UnicodeCharKeysList('⠉', 'c'));
            unicodeList.Add(new UnicodeCharKeysList('⠊', 'i'));
            unicodeList.Add(new UnicodeCharKeysList('⠋', 'f'));
            unicodeList.Add(new UnicodeCharKeysList('⠌', '/'));
            unicodeList.Add(new UnicodeCharKeysList('⠍', 'm'));
            unicodeList.Add(new UnicodeCharKeysList('⠎', 's'));
            unicodeList.Add(new UnicodeCharKeysList('⠏', 'p'));
            unicodeList.Add(new UnicodeCharKeysList('⠐', '´'));
            unicodeList.Add(new UnicodeCharKeysList('⠑', 'e'));
            unicodeList.Add(new UnicodeCharKeysList('⠒', ':'));
            unicodeList.Add(new UnicodeCharKeysList('⠓', 'h'));
            unicodeList.Add(new UnicodeCharKeysList('⠔', '*'));
            unicodeList.Add(new UnicodeCharKeysList('⠕', 'o'));
            unicodeList.Add(new UnicodeCharKeysList('⠖', '!'));
            unicodeList.Add(new UnicodeCharKeysList('⠗', 'r'));
            unicodeList.Add(new UnicodeCharKeysList('⠘', '¤'));
            unicodeList.Add(new UnicodeCharKeysList('⠙', 'd'));
            unicodeList.Add(new UnicodeCharKeysList('⠚', 'j'));
            unicodeList.Add(new UnicodeCharKeysList('⠛', 'g'));
            unicodeList.Add(new UnicodeCharKeysList('⠜', '@'));
            unicodeList.Add(new UnicodeCharKeysList('⠝', 'n'));
            unicodeList.Add(new UnicodeCharKeysList('⠞', 't'));
            unicodeList.Add(new UnicodeCharKeysList('⠟', 'q'));
            unicodeList.Add(new UnicodeCharKeysList('⠠', '`'));
            unicodeList.Add(new UnicodeCharKeysList('⠡', '1'));
            unicodeList.Add(new UnicodeCharKeysList('⠢', '?'));
            unicodeList.Add(new UnicodeCharKeysList('⠣', '2'));
            unicodeList.Add(new UnicodeCharKeysList('⠤', '-'));
            unicodeList.Add(new UnicodeCharKeysList('⠥', 'u'));
            unicodeList.Add(new UnicodeCharKeysList('⠦', '('));
            unicodeList.Add(new UnicodeCharKeysList('⠧', 'v'));
            unicodeList.Add(new UnicodeCharKeysList('⠨', '¨'));
            unicodeList.Add(new UnicodeCharKeysList('⠩', '3'));
            unicodeList.Add(new UnicodeCharKeysList('⠪', '9'));
            unicodeList.Add(new UnicodeCharKeysList('⠫', '6'));
            unicodeList.Add(new UnicodeCharKeysList('⠬', 'ó'));
            unicodeList.Add(new UnicodeCharKeysList('⠭', 'x'));
            unicodeList.Add(new UnicodeCharKeysList('⠮', 'è'));
            unicodeList.Add(new UnicodeCharKeysList('⠯', 'ç'));
            unicodeList.Add(new UnicodeCharKeysList('⠰', '„'));
            unicodeList.Add(new UnicodeCharKeysList('⠱', '5'));
            unicodeList.Add(new UnicodeCharKeysList('⠲', '.'));
            unicodeList.Add(new UnicodeCharKeysList('⠳', '8'));
            unicodeList.Add(new UnicodeCharKeysList('⠴', ')'));
            unicodeList.Add(new UnicodeCharKeysList('⠵', 'z'));
            unicodeList.Add(new UnicodeCharKeysList('⠶', '"'));
            unicodeList.Add(new UnicodeCharKeysList('⠷', 'à'));
            unicodeList.Add(new UnicodeCharKeysList('⠸', '¸'));
            unicodeList.Add(new UnicodeCharKeysList('⠹', '4'));
            unicodeList.Add(new UnicodeCharKeysList('⠺', 'w'));
            unicodeList.Add(new UnicodeCharKeysList('⠻', '7'));
            unicodeList.Add(new UnicodeCharKeysList('⠼', '0'));
            unicodeList.Add(new UnicodeCharKeysList('⠽', 'y'));
            unicodeList.Add(new UnicodeCharKeysList('⠾', 'ù'));
            unicodeList.Add(new UnicodeCharKeysList('⠿', 'é'));
        }
    }

    /// <summary>
    /// Single-character pair for TableUnicode: Key holds the Braille character and Value the print
    /// character. Both are public fields set by the constructor and still writable afterwards.
    /// </summary>
    public class UnicodeCharKeysList
    {
        public char Key;
        public char Value;
        public UnicodeCharKeysList(char key, char value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>
    /// String pair used where one symbol spans several Braille cells, as in TableBraille4Caractere,
    /// where the two-cell Key ⠙⠜ maps to the Value "+".
    /// </summary>
    public class UnicodeKeysList
    {
        public string Key;
        public string Value;
        public UnicodeKeysList(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }
}
