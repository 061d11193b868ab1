using System;
using System.IO;
using Zaltaria.NLogger;

#pragma warning disable IDE0130

namespace BrailleReaderLib.Utils
{
    /// <summary>
    /// Static helpers converting between ASCII braille, German ANSI braille and Unicode braille
    /// (U+2800 to U+28FF); no instance is needed to call them.
    /// </summary>
    public class BrailleUtils
    {
        /// <summary>
        /// Maximum number of lines in a page before a form feed is inserted.
        /// </summary>
        public const int MAX_LINES_PER_PAGE = 100;

        public BrailleUtils()
        {
        }

        /// <summary>
        /// Position is the dot pattern, the low byte of the U+28xx code point, so 64 entries cover
        /// only dots 1 to 6. Entries are unique uppercase ASCII; the order must not change because
        /// both directions index into it.
        /// </summary>
        private static readonly char[] brailleTable =
            {' ', 'A', '1', 'B', '\'', 'K',
           '2', 'L', '@', 'C', 'I', 'F',
           '/', 'M', 'S', 'P', '"', 'E',
           '3', 'H', '9', 'O', '6', 'R',
           '^', 'D', 'J', 'G', '>', 'N',
           'T', 'Q', ',', '*', '5', '<',
           '-', 'U', '8', 'V', '.', '%',
           '[', '$', '+', 'X', '!', '&',
           ';', ':', '4', '\\', '0', 'Z',
           '7', '(', '_', '?', 'W', ']',
           '#', 'Y', ')', '='};

        /// <summary>
        /// Same indexing as brailleTable for the German ANSI form; it holds lowercase letters and
        /// lookups are case-sensitive.
        /// </summary>
        public static char[] germanBrailleTable =
           {' ', 'a', ',', 'b', '.', 'k',
           ';', 'l', '"', 'c', 'i', 'f',
           '|', 'm', 's', 'p', '!', 'e',
           ':', 'h', '*', 'o', '+', 'r',
           '>', 'd', 'j', 'g', '`', 'n',
           't', 'q', '\'', '1', '?', '2',
           '-', 'u', '(', 'v', '$', '3',
           '9', '6', '0', 'x', '~', '&',
           '<', '5', '/', '8', ')', 'z',
           '=', '{', '\x7F', '4', 'w', '7',
           '#', 'y', '}', '%'};

        /* ASCII BRAILLE Conversion ****************************************/

        public static string AsciiBrailleToUnicodeBraille(string asciiBraille)
        {
            char asciiChar;
            int outSize;
            char[] unicodeChars;
            int linesInPage;
            bool addpage;

            int previousLineBreakPos = 0;
            addpage = false;

            //Log when the document is huge and has no \f, as many BRFs don't have one
            if (asciiBraille.Length > 10_000 && asciiBraille.IndexOf('\f', 0) == -1)
            {
                NLogger.Debug("Doc is big but missing \\f");
            }

            // Every input character yields exactly one output character, so the buffer never
            // overflows and outSize ends equal to the input length.
            unicodeChars = new char[asciiBraille.Length];

            linesInPage = 0;
            outSize = 0;
            for (int strpos = 0; strpos < asciiBraille.Length; strpos++)
            {
                asciiChar = asciiBraille[strpos];
                // Lowercase letters fold to uppercase because the table holds only uppercase
                // letters.
                if ('a' <= asciiChar && asciiChar <= 'z')
                    asciiChar -= (char)32;

                // The backtick and '{' through DEL shift down 32 to '@' and '[' through '_',
                // undoing UnicodeBrailleToLowerAsciiBraille; '{' (0x7B) becomes '[' (0x5B).
                if ('`' == asciiChar || ('{' <= asciiChar && asciiChar <= 0x7f))
                    asciiChar -= (char)32;

                if (asciiChar == '\n')
                {
                    int nextLineBreakPos;

                    //In case avoid answering form feed of braille page facing down for lines without line-characters
                    //Must save lastLineBreakPos, because deeper in code the posiitons are ajdusted inside the loop.

                    int myStrPos = strpos;
                    // The span runs from the last page break, not the last newline, to the next
                    // newline, or to the end of text if none follows. 10,000 characters or more
                    // (more than 10,000 at the end) forces a break here.
                    nextLineBreakPos = asciiBraille.IndexOf('\n', myStrPos + 1);

                    //If there are no more newline in the document we just need to check the end of the document
                    if (nextLineBreakPos == -1)
                    {
                        if (asciiBraille.Length - previousLineBreakPos > 10_000)
                        {
                            addpage = true;
                        }
                    }
                    else //We check both lines
                    {
                        if (nextLineBreakPos - previousLineBreakPos >= 10_000)
                        {
                            addpage = true;
                        }
                    }

                    // The newline itself is replaced by a form feed, so no character is added: the
                    // 101st newline since the last break becomes '\f' and the count restarts.
                    if ((++linesInPage > MAX_LINES_PER_PAGE) || addpage)
                    {
                        asciiChar = '\f';
                        linesInPage = 0;
                        // Moving the anchor here keeps the next newline from forcing another break
                        // over the same long span.
                        previousLineBreakPos = strpos; //To avoid double page when adding line break
                        addpage = false;
                    }
                    unicodeChars[outSize] = asciiChar; //Automatic conversion to unicode
                }
                else if (asciiChar == 0xc)
                { //form feed resets lines in page
                    // A form feed already in the input starts a new page, so the count and the
                    // span anchor restart from it.
                    linesInPage = 0;
                    previousLineBreakPos = strpos; //To avoid double page when adding line break
                    addpage = false;
                    unicodeChars[outSize] = asciiChar; //Automatic conversion to unicode
                }
                else if (asciiChar == '\r')
                { //Keep carriage return in case.
                    unicodeChars[outSize] = asciiChar; //Automatic conversion to unicode
                }
                else if (asciiChar == '\t')
                { //Keep tabs as is
                    unicodeChars[outSize] = asciiChar; //Automatic conversion to unicode
                }
                else if (asciiChar == 0x1e)
                { //0x1e is used to mark a line not responding to the Duxbury table
                    unicodeChars[outSize] = asciiChar;
                }
                else if (asciiChar == ' ')
                { //Don't convert spaces into 8 dot characters
                    unicodeChars[outSize] = asciiChar;
                }
                else if ((0x2800 <= asciiChar) && (asciiChar <= 0x28ff))
                {
                    unicodeChars[outSize] = asciiChar; //Leave it unchanged
                }
                else
                { //Convert all other characters, incl. language characters...
                    // Any character not in the table, including non-ASCII letters, gets bits 0 and
                    // becomes the blank cell U+2800; a character at table index 5 becomes U+2805.
                    unicodeChars[outSize] = (char)(UnicodeToBits(asciiChar) | 0x2800);
                }

                outSize++;
            }

            return new string(unicodeChars, 0, outSize);
        }


        //Transforms German ANSI braille to unicode braille.
        public static string GermanANSIBrailleToUnicodeBraille(string asciiBraille)
        {
            char asciiChar;
            int outSize;
            char[] unicodeChars;
            int linesInPage;

            //Log when the document is huge and has no \f, as many BRFs don't have one
            if (asciiBraille.Length > 10_000 && asciiBraille.IndexOf('\f', 0) == -1)
            {
                NLogger.Debug("Doc is big but missing \\f");
            }

            unicodeChars = new char[asciiBraille.Length];

            linesInPage = 0;
            outSize = 0;
            for (int strpos = 0; strpos < asciiBraille.Length; strpos++)
            {
                asciiChar = asciiBraille[strpos];

                if (asciiChar == '\n')
                {
                    // Only the line count triggers a page break here; the 10,000-character span
                    // check of the ASCII conversion is not applied.
                    if ((++linesInPage > MAX_LINES_PER_PAGE))
                    {
                        asciiChar = '\f';
                        linesInPage = 0;
                    }
                    unicodeChars[outSize] = asciiChar; //Automatic conversion to unicode
                }
                else if (asciiChar == 0xc)
                { //form feed resets lines in page
                    linesInPage = 0;
                    unicodeChars[outSize] = asciiChar; //Automatic conversion to unicode
                }
                else if (asciiChar == '\r')
                { //Keep carriage return in case.
                    unicodeChars[outSize] = asciiChar; //Automatic conversion to unicode
                }
                else if (asciiChar == '\t')
                { //Keep tabs as is
                    unicodeChars[outSize] = asciiChar; //Automatic conversion to unicode
                }
                else if (asciiChar == 0x1e)
                { //0x1e is used to mark a line not responding to the GERMAN Duxbury table
                    unicodeChars[outSize] = asciiChar;
                }
                else if (asciiChar == ' ')
                { //Don't convert spaces into 8 dot characters
                    unicodeChars[outSize] = asciiChar;
                }
                else if ((0x2800 <= asciiChar) && (asciiChar <= 0x28ff))
                {
                    unicodeChars[outSize] = asciiChar; //Leave it unchanged
                }
                else
                { //Convert all other characters, incl. language characters...
                    // No case folding: characters are looked up exactly as given, and any not in
                    // the German table become U+2800.
                    unicodeChars[outSize] = (char)(GermanUnicodeToBits(asciiChar) | 0x2800);
                }

                outSize++;
            }

            return new string(unicodeChars, 0, outSize);
        }

        // Upper case letters and @[\]^_ are shifted to lower case
        // so that Braille readers that does not have upper cases can read them. Conversion
        // is fine since Braille doesn't define upper and lower cases...
        public static string UnicodeBrailleToLowerAsciiBraille(string unicodeBraille)
        {
            char[] asciiChars = new char[unicodeBraille.Length];
            for (int i = 0; i < unicodeBraille.Length; i++)
            {
                char unicodeChar =
                   unicodeBraille[i];
                if ((0x2800 <= unicodeChar) && (unicodeChar <= 0x28ff))
                {
                    // Keeps the dot pattern in the low byte. Patterns with dot 7 or 8 (0x40 and
                    // up) exceed the 64-entry table and throw; U+2840 gives 64 and throws.
                    unicodeChar &= (char)0xff;
                    if (unicodeChar < brailleTable.Length)
                    {
                        char c_asciiChar = brailleTable[unicodeChar];
                        // Letters, '@' and '[' through '_' move up 32 to lowercase, backtick and
                        // '{' through DEL, the inverse of the folding done when reading ASCII
                        // braille.
                        if ('A' <= c_asciiChar && c_asciiChar <= 'Z')
                            c_asciiChar += (char)32;

                        if ('@' == c_asciiChar || ('[' <= c_asciiChar && c_asciiChar <= '_'))
                            c_asciiChar += (char)32;

                        asciiChars[i] = c_asciiChar;
                    }
                    else
                    {
                        throw new IndexOutOfRangeException();
                    }
                }
                else
                {
                    // Newlines, form feeds and other non-braille characters are copied, so output
                    // length equals input length.
                    asciiChars[i] = unicodeChar; // Leave it unchanged
                }
            }
            return new string(asciiChars);
        }

        //Transforms unicode braille to German ANSI braille.
        public static string UnicodeBrailleToGermanANSIBraille(string unicodeBraille)
        {
            char[] asciiChars = new char[unicodeBraille.Length];
            for (int i = 0; i < unicodeBraille.Length; i++)
            {
                char unicodeChar =
                   unicodeBraille[i];
                if ((0x2800 <= unicodeChar) && (unicodeChar <= 0x28ff))
                {
                    // Same 64-entry limit as brailleTable: dots 7 or 8 throw.
                    unicodeChar &= (char)0xff;
                    if (unicodeChar < germanBrailleTable.Length)
                    {
                        char c_asciiChar = germanBrailleTable[unicodeChar];
                        asciiChars[i] = c_asciiChar;
                    }
                    else
                    {
                        throw new IndexOutOfRangeException();
                    }
                }
                else
                {
                    asciiChars[i] = unicodeChar; // Leave it unchanged
                }
            }
            return new string(asciiChars);
        }

        public static string UnicodeBrailleToUpperAsciiBraille(string unicodeBraille)
        {
            // The table already holds uppercase letters, so the plain conversion is the uppercase
            // one.
            return UnicodeBrailleToAsciiBraille(unicodeBraille);
        }


        public static string UnicodeBrailleToAsciiBraille(string unicodeBraille)
        {

            char[] asciiChars = new char[unicodeBraille.Length];
            for (int i = 0; i < unicodeBraille.Length; i++)
            {
                char unicodeChar =
                   unicodeBraille[i];
                if ((0x2800 <= unicodeChar) && (unicodeChar <= 0x28ff))
                {
                    unicodeChar &= (char)0xff;
                    if (unicodeChar < brailleTable.Length)
                    {
                        asciiChars[i] = brailleTable[unicodeChar];
                    }
                    else
                    {
                        throw new IndexOutOfRangeException();
                    }
                }
                else
                {
                    asciiChars[i] = unicodeChar; // Leave it unchanged
                }
            }
            return new string(asciiChars);
        }

        /* UNICODE Conversion ****************************************/

        /**
     *  Convert a single UNICODE braille character to bits 
     */
        public static byte UnicodeToBits(char uc)
        {
            byte bits = 0;
            // The loop does not stop at a match, so the last equal entry wins; with unique entries
            // that is the only one. Characters not found return 0, the blank cell.
            for (int i = 0; i < brailleTable.Length; i++)
            {
                if (brailleTable[i] == uc)
                {
                    bits = (byte)i;
                }
            }
            return bits;
        }

        public static byte GermanUnicodeToBits(char uc)
        {
            byte bits = 0;
            for (int i = 0; i < germanBrailleTable.Length; i++)
            {
                if (germanBrailleTable[i] == uc)
                {
                    bits = (byte)i;
                    break;
                }
            }
            return bits;
        }

        /*********************************************************************/
        /* Helper functions for testing Browser output ***********************/
        /*********************************************************************/

        //This will check that all characters in cs are braille characters...
        public static bool IsBrailleWord(string cs)
        {
            // An empty string counts as braille and returns true.
            bool containsBraille = true;
            for (int i = 0; i < cs.Length; i++)
            {
                if (cs[i] < 0x2800 || cs[i] > 0x28ff)
                {
                    return false;
                }
            }

            return containsBraille;
        }

        //This will check that cs contains braille..
        public static bool ContainsBraille(string cs)
        {
            bool containsBraille = false;
            for (int i = 0; i < cs.Length; i++)
            {
                if (cs[i] >= 0x2800 && cs[i] <= 0x28ff)
                {
                    return true;
                }
            }

            return containsBraille;
        }

        //This checks that characters are braille and not only dots one to six.
        public static bool ContainsBrailleOn8Dots(string cs)
        {
            for (int i = 0; i < cs.Length; i++)
            {
                // Above U+283F at least one of dots 7 and 8 (bits 0x40, 0x80) is set.
                if (cs[i] > 0x283F && cs[i] <= 0x28ff)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Allow white spaces as well as braille.
        /// </summary>
        /// <param name="cs"></param>
        /// <returns></returns>
        public static bool IsBrailleMaterial(string cs)
        {
            // Empty or whitespace-only input also returns true.
            bool isBraille = true;
            for (int i = 0; i < cs.Length; i++)
            {
                if (cs[i] < 0x2800 || cs[i] > 0x28ff)
                {
                    if (!char.IsWhiteSpace(cs[i]))
                    {
                        return false;
                    }
                }
            }
            return isBraille;
        }

        /// <summary>
        /// Returns true if the file is a BRF document.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static bool IsBrfDocument(string filePath)
        {
            string brfExtension = ".brf";
            return Path.GetExtension(filePath).Equals(brfExtension, StringComparison.OrdinalIgnoreCase);
        }
    }
}
