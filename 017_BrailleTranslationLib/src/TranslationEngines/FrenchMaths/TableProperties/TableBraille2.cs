/*
 * Holds a fixed list of nine UnicodeKeysList pairs of single-character strings, filled once by the
 * static constructor.
 */
using System.Collections.Generic;

namespace BrailleTranslationLib.TranslationEngines.FrenchMaths.TableProperties;

public static class TableBraille2
{
    public static List<UnicodeKeysList> unicodeList;

    static TableBraille2()
    {
        unicodeList = new List<UnicodeKeysList>();

        unicodeList.Add(new UnicodeKeysList("\u283C", "\u2826"));
        unicodeList.Add(new UnicodeKeysList("\u2823", "\u2826"));
        unicodeList.Add(new UnicodeKeysList("\u28C2", "\u281A"));
        unicodeList.Add(new UnicodeKeysList("\u28C4", "\u283B"));
        unicodeList.Add(new UnicodeKeysList("\u28AA", "\u281A"));
        unicodeList.Add(new UnicodeKeysList("\u28B2", "\u281C"));
        unicodeList.Add(new UnicodeKeysList("\u28A6", "\u285B"));
        unicodeList.Add(new UnicodeKeysList("\u28E2", "\u2831"));
        unicodeList.Add(new UnicodeKeysList("\u282C", "\u2827"));
    }
}
