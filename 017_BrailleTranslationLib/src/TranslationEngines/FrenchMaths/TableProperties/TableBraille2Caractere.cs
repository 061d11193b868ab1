/*
 * Builds one fixed, shared table of string pairs and exposes it through a public static field. A
 * static constructor creates the list of UnicodeKeysList objects, each made from two digit
 * strings. The runtime runs that constructor once, before the first access to the field, so
 * readers see the filled list unless other code later replaces or changes it. No lookup logic
 * lives here. The list only keeps its entries in the order they are added, repeats included.
 */
using System.Collections.Generic;
namespace BrailleTranslationLib.TranslationEngines.FrenchMaths.TableProperties
{
    /// <summary>
    /// Static, so the table cannot be instantiated and exists once per application domain; all
    /// access goes through the class name.
    /// </summary>
    public static class TableBraille2Caractere
    {
        /// <summary>
        /// Public and not readonly, so any caller can add, remove or reorder entries, or assign a
        /// new list, and every other reader sees that change. It is null only until the static
        /// constructor runs, which happens before any code can read it.
        /// </summary>
        public static List<UnicodeKeysList> unicodeList;

        /// <summary>
        /// Runs once, started by the runtime on the first use of the class; if anything in it
        /// throws, that use fails with a TypeInitializationException, and later uses of the class
        /// fail the same way.
        /// </summary>
        static TableBraille2Caractere()
        {
            // Created empty and filled by the 145 Add calls below; List keeps insertion order, so
            // an entry's index is its position among them, counting from 0.
            unicodeList = new List<UnicodeKeysList>();

            // Each pair is passed by position to the UnicodeKeysList constructor, first string
            // then second, so swapping them makes a different entry. The first strings here run
            // from one to five characters and the second strings from one to six.
            unicodeList.Add(new UnicodeKeysList("125", "250"));
            unicodeList.Add(new UnicodeKeysList("124", "123"));
            unicodeList.Add(new UnicodeKeysList("345", "346"));
            unicodeList.Add(new UnicodeKeysList("134", "135"));
            unicodeList.Add(new UnicodeKeysList("2345", "2346"));
            unicodeList.Add(new UnicodeKeysList("1234", "1235"));
            unicodeList.Add(new UnicodeKeysList("1345", "1346"));
            unicodeList.Add(new UnicodeKeysList("1245", "1246"));
            unicodeList.Add(new UnicodeKeysList("561", "562"));
            unicodeList.Add(new UnicodeKeysList("564", "523"));
            unicodeList.Add(new UnicodeKeysList("534", "535"));
            unicodeList.Add(new UnicodeKeysList("512", "513"));
            unicodeList.Add(new UnicodeKeysList("5123", "5124"));
            unicodeList.Add(new UnicodeKeysList("456", "463"));
            unicodeList.Add(new UnicodeKeysList("356", "362"));
            unicodeList.Add(new UnicodeKeysList("246", "253"));
            unicodeList.Add(new UnicodeKeysList("146", "153"));
            unicodeList.Add(new UnicodeKeysList("1456", "1463"));
            unicodeList.Add(new UnicodeKeysList("3456", "3462"));
            unicodeList.Add(new UnicodeKeysList("126", "163"));
            unicodeList.Add(new UnicodeKeysList("1246", "1635"));
            // "16" is the first string of several entries further down, each paired with a
            // different or repeated second string; the list keeps them all, so a search by first
            // string can find more than one match.
            unicodeList.Add(new UnicodeKeysList("16", "623"));
            unicodeList.Add(new UnicodeKeysList("13", "136"));
            unicodeList.Add(new UnicodeKeysList("156", "635"));
            // "362" is also the second string of the "356" entry above and of the "123" entry
            // below, so the table is not one-to-one in either direction.
            unicodeList.Add(new UnicodeKeysList("236", "362"));
            unicodeList.Add(new UnicodeKeysList("1236", "1362"));
            unicodeList.Add(new UnicodeKeysList("145", "154"));
            unicodeList.Add(new UnicodeKeysList("2356", "2635"));
            unicodeList.Add(new UnicodeKeysList("356", "352"));
            unicodeList.Add(new UnicodeKeysList("12345", "12346"));
            unicodeList.Add(new UnicodeKeysList("3456", "4635"));
            unicodeList.Add(new UnicodeKeysList("34", "641"));
            unicodeList.Add(new UnicodeKeysList("256", "2635"));
            unicodeList.Add(new UnicodeKeysList("2456", "2463"));
            unicodeList.Add(new UnicodeKeysList("1456", "4651"));
            unicodeList.Add(new UnicodeKeysList("46", "643"));
            unicodeList.Add(new UnicodeKeysList("23456", "23462"));
            unicodeList.Add(new UnicodeKeysList("236", "325"));
            unicodeList.Add(new UnicodeKeysList("1256", "1265"));
            unicodeList.Add(new UnicodeKeysList("1356", "1352"));
            unicodeList.Add(new UnicodeKeysList("13456", "13546"));
            unicodeList.Add(new UnicodeKeysList("1346", "1652"));
            unicodeList.Add(new UnicodeKeysList("3256", "3625"));
            unicodeList.Add(new UnicodeKeysList("156", "1634"));
            unicodeList.Add(new UnicodeKeysList("3456", "1364"));
            unicodeList.Add(new UnicodeKeysList("246", "624"));
            unicodeList.Add(new UnicodeKeysList("2346", "26453"));
            unicodeList.Add(new UnicodeKeysList("2456", "2643"));
            unicodeList.Add(new UnicodeKeysList("1256", "2651"));
            // Strings are stored exactly as written, with their digits in no fixed order. "165"
            // here and "156" above are different strings, and so are "23465" and "23456". Code
            // that compares entries by string equality treats each as a separate key.
            unicodeList.Add(new UnicodeKeysList("165", "3514"));
            unicodeList.Add(new UnicodeKeysList("23465", "23514"));
            unicodeList.Add(new UnicodeKeysList("1356", "6253"));
            unicodeList.Add(new UnicodeKeysList("16", "635"));
            unicodeList.Add(new UnicodeKeysList("156", "6352"));
            unicodeList.Add(new UnicodeKeysList("236", "3625"));
            unicodeList.Add(new UnicodeKeysList("12356", "12365"));
            unicodeList.Add(new UnicodeKeysList("345", "364"));
            unicodeList.Add(new UnicodeKeysList("23456", "16364"));
            unicodeList.Add(new UnicodeKeysList("346", "365"));
            unicodeList.Add(new UnicodeKeysList("236", "356"));
            unicodeList.Add(new UnicodeKeysList("2346", "3625"));
            unicodeList.Add(new UnicodeKeysList("13456", "13465"));
            unicodeList.Add(new UnicodeKeysList("23456", "23465"));
            // Repeats the ("1236", "1362") pair added earlier exactly; both copies stay in the
            // list at different indices.
            unicodeList.Add(new UnicodeKeysList("1236", "1362"));
            unicodeList.Add(new UnicodeKeysList("6", "625"));
            unicodeList.Add(new UnicodeKeysList("56", "625"));
            unicodeList.Add(new UnicodeKeysList("13456", "651"));
            unicodeList.Add(new UnicodeKeysList("145", "643"));
            unicodeList.Add(new UnicodeKeysList("356", "643"));
            unicodeList.Add(new UnicodeKeysList("156", "643"));
            // Here "56" becomes the first string of eight entries in a row, each with a different
            // second string.
            unicodeList.Add(new UnicodeKeysList("56", "635"));
            unicodeList.Add(new UnicodeKeysList("56", "634"));
            unicodeList.Add(new UnicodeKeysList("56", "62534"));
            unicodeList.Add(new UnicodeKeysList("56", "6253"));
            unicodeList.Add(new UnicodeKeysList("56", "6254"));
            unicodeList.Add(new UnicodeKeysList("56", "3625"));
            unicodeList.Add(new UnicodeKeysList("56", "6252"));
            unicodeList.Add(new UnicodeKeysList("56", "6351"));
            unicodeList.Add(new UnicodeKeysList("6", "62534"));
            unicodeList.Add(new UnicodeKeysList("6", "6353"));
            // "242" repeats a digit within one string; the table puts no rule on the shape of
            // either string.
            unicodeList.Add(new UnicodeKeysList("242", "6351"));
            unicodeList.Add(new UnicodeKeysList("6", "635"));
            unicodeList.Add(new UnicodeKeysList("242", "562"));
            unicodeList.Add(new UnicodeKeysList("242", "6253"));
            unicodeList.Add(new UnicodeKeysList("52", "634"));
            unicodeList.Add(new UnicodeKeysList("53", "136346"));
            unicodeList.Add(new UnicodeKeysList("53", "136623"));
            unicodeList.Add(new UnicodeKeysList("35", "3634"));
            unicodeList.Add(new UnicodeKeysList("12", "12634"));
            unicodeList.Add(new UnicodeKeysList("123", "362"));
            // Four identical ("6", "625") pairs follow one another here, and the same pair also
            // appears at other points; removing any one shifts the index of every later entry by
            // one.
            unicodeList.Add(new UnicodeKeysList("6", "625"));
            unicodeList.Add(new UnicodeKeysList("6", "625"));
            unicodeList.Add(new UnicodeKeysList("6", "625"));
            unicodeList.Add(new UnicodeKeysList("6", "625"));
            unicodeList.Add(new UnicodeKeysList("2", "625"));
            unicodeList.Add(new UnicodeKeysList("6", "625"));
            unicodeList.Add(new UnicodeKeysList("26", "652"));
            unicodeList.Add(new UnicodeKeysList("46", "643"));
            unicodeList.Add(new UnicodeKeysList("56", "643"));
            unicodeList.Add(new UnicodeKeysList("16", "643"));
            unicodeList.Add(new UnicodeKeysList("56", "635"));
            unicodeList.Add(new UnicodeKeysList("56", "634"));
            unicodeList.Add(new UnicodeKeysList("56", "653"));
            // ("56", "625") is added four times in a row here, after an earlier copy of the same
            // pair.
            unicodeList.Add(new UnicodeKeysList("56", "625"));
            unicodeList.Add(new UnicodeKeysList("56", "625"));
            unicodeList.Add(new UnicodeKeysList("56", "625"));
            unicodeList.Add(new UnicodeKeysList("56", "625"));
            unicodeList.Add(new UnicodeKeysList("46", "652"));
            unicodeList.Add(new UnicodeKeysList("46", "634"));
            unicodeList.Add(new UnicodeKeysList("6", "653"));
            unicodeList.Add(new UnicodeKeysList("6", "625"));
            unicodeList.Add(new UnicodeKeysList("6", "635"));
            unicodeList.Add(new UnicodeKeysList("6", "634"));
            unicodeList.Add(new UnicodeKeysList("46", "653"));
            unicodeList.Add(new UnicodeKeysList("25", "635"));
            unicodeList.Add(new UnicodeKeysList("15", "634"));
            unicodeList.Add(new UnicodeKeysList("6", "651"));
            unicodeList.Add(new UnicodeKeysList("6", "643"));
            unicodeList.Add(new UnicodeKeysList("26", "643"));
            unicodeList.Add(new UnicodeKeysList("16", "643"));
            unicodeList.Add(new UnicodeKeysList("6", "641"));
            unicodeList.Add(new UnicodeKeysList("6", "652"));
            unicodeList.Add(new UnicodeKeysList("24", "6351"));
            unicodeList.Add(new UnicodeKeysList("25", "6351"));
            unicodeList.Add(new UnicodeKeysList("56", "562"));
            unicodeList.Add(new UnicodeKeysList("56", "6253"));
            unicodeList.Add(new UnicodeKeysList("12", "136"));
            unicodeList.Add(new UnicodeKeysList("2", "6351"));
            unicodeList.Add(new UnicodeKeysList("16", "325"));
            unicodeList.Add(new UnicodeKeysList("26", "634"));
            unicodeList.Add(new UnicodeKeysList("26", "642"));
            unicodeList.Add(new UnicodeKeysList("456", "56562"));
            unicodeList.Add(new UnicodeKeysList("13456", "6253"));
            unicodeList.Add(new UnicodeKeysList("2356", "652"));
            unicodeList.Add(new UnicodeKeysList("2356", "635"));
            unicodeList.Add(new UnicodeKeysList("2356", "6352"));
            unicodeList.Add(new UnicodeKeysList("2", "6351"));
            unicodeList.Add(new UnicodeKeysList("2356", "6653"));
            unicodeList.Add(new UnicodeKeysList("2356", "6254"));
            unicodeList.Add(new UnicodeKeysList("2356", "251536"));
            unicodeList.Add(new UnicodeKeysList("2356", "6351"));
            // The second string here is a single character, the shortest in the table, while its
            // first string "2356" is shared with eight other entries close by.
            unicodeList.Add(new UnicodeKeysList("2356", "6"));
            unicodeList.Add(new UnicodeKeysList("2356", "625"));
            unicodeList.Add(new UnicodeKeysList("56", "625"));
            // The last entry, at index 144, repeats the ("16", "635") pair added earlier, so the
            // table holds fewer distinct pairs than entries.
            unicodeList.Add(new UnicodeKeysList("16", "635"));

        }
    }
}
