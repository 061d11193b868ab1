/*
 * Pairs two-cell Braille strings, each starting with the ⠙ cell, with the operator symbols +, ÷, ×
 * and =. The static constructor fills the shared list once, before first use.
 */
namespace BrailleTranslationLib.TranslationEngines.FrenchMaths.TableProperties
{
    using System.Collections.Generic;
    
    public static class TableBraille4Caractere
    {
        public static List<UnicodeKeysList> unicodeList;

        static TableBraille4Caractere()
        {
            unicodeList = new List<UnicodeKeysList>();
            unicodeList.Add(new UnicodeKeysList("⠙⠜", "+"));
            unicodeList.Add(new UnicodeKeysList("⠙⠆", "÷"));
            unicodeList.Add(new UnicodeKeysList("⠙⠔", "×"));
            unicodeList.Add(new UnicodeKeysList("⠙⠶", "="));
        }
    }
}
