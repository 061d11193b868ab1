using System;
using System.Linq;
using System.IO;
using BrailleTranslationLib.Models.Translators.Macros;
using Zaltaria.NLogger;
using BrailleTranslationLib.TranslationEngines.Duxbury;
using BrailleTranslationLib.Services.Interfaces;

namespace BrailleTranslationLib.Models.Translators
{
    /// <summary>
    /// Utilizes the Duxbury DLL to translate between text and braille. This is a replacement of the old
    /// external C and C++ modules and directly calls the dll and avoids use of the liblouis dll.
    /// </summary>

    public class DuxburyBrailleTranslator : AbstractDuxburyBrailleTranslator, IKSBrailleTranslator
    {
        #region private variables
        private string _DuxburyTablePath;
        private IntPtr _ForwardTableHandle;
        private IntPtr _BackwardTableHandle;
        private int _Grade = 1;
        private TranslatorConfig _TranslatorConfig;
        private String _ForeignLngMethod2Forward;
        private char[] _iso8859PEC_2800AsciiToDots;
        private ushort[] _iso8859PEC_2800AsciiToDots_by_Ascii;
        private Func<bool> _licenseCheckFailed;
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="translatorConfig">all settings</param>
        /// <param name="licenseCheckFailed">Func to check Licences</param>
        public DuxburyBrailleTranslator(TranslatorConfig translatorConfig, Func<bool> licenseCheckFailed)

        {
            // The tables live in BrailleTranslationLib/Duxbury beside the executing assembly. The
            // trailing separator keeps the folder form when the path is joined with table names
            // below.
            DuxburyTablePath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            DuxburyTablePath = System.IO.Path.Combine(DuxburyTablePath, "BrailleTranslationLib", "Duxbury");
            DuxburyTablePath += System.IO.Path.DirectorySeparatorChar;
            this.TranslatorConfig = translatorConfig;
            _licenseCheckFailed = licenseCheckFailed;
            // Grade and ForeignLngMethod2Forward are copied once from the config. Setting the
            // properties later changes Forward and Back, but GetSupportedGrade still reads
            // TranslatorConfig.Grade.
            Grade = (int)translatorConfig.Grade;
            ForeignLngMethod2Forward = translatorConfig.ForeignLngMethod2Forward;
            ConfigureTranslationEngine(translatorConfig);
        }

        #region properties
        public string DuxburyTablePath
        {
            get { return _DuxburyTablePath; }
            set
            {
                _DuxburyTablePath = value;
            }
        }

        private IntPtr GetForwardTableHandle()
        {
            return _ForwardTableHandle;
        }

        private void SetForwardTableHandle(IntPtr handle)
        {
            _ForwardTableHandle = handle;
        }

        private IntPtr GetBackwardTableHandle()
        {
            return _BackwardTableHandle;
        }

        private void SetBackwardTableHandle(IntPtr handle)
        {
            _BackwardTableHandle = handle;
        }

        public TranslatorConfig TranslatorConfig
        {
            get { return _TranslatorConfig; }
            set { _TranslatorConfig = value; }
        }

        public int Grade { get => _Grade; set => _Grade = value; }
        public string ForeignLngMethod2Forward { get => _ForeignLngMethod2Forward; set => _ForeignLngMethod2Forward = value; }
        #endregion

        /// <summary>
        /// Configures the Duxbury translation engine.
        /// </summary>
        /// <param name="TranslatorConfig">all settings</param>
        /// <returns>state of configuration</returns>
        private ushort ConfigureTranslationEngine(TranslatorConfig TranslatorConfig)

        {
            NLogger.Debug("Configure the translation engine.", "DBT", 47);

            ushort returnVal;

            IntPtr tableHandle = IntPtr.Zero;
            //Initialize the translation engine with our braille table

            string lpTableCustomDet = string.Empty;
            // The custom table is passed as an empty string. Only the hyphenation table is named,
            // and both tables use it.
            string lpTableHyphDet = System.IO.Path.Combine(this.DuxburyTablePath, "allerhand\\std-hyph.dut");


            string fwdFile1 = System.IO.Path.Combine(DuxburyTablePath, TranslatorConfig.ForwardFile1);
            string fwdFile2 = System.IO.Path.Combine(DuxburyTablePath, TranslatorConfig.ForwardFile2);
            if (System.Environment.Is64BitProcess)
                returnVal = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury64.BRLTRN_CreateW(fwdFile1, fwdFile2, ref tableHandle, lpTableCustomDet, lpTableHyphDet);
            else
                returnVal = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury32.BRLTRN_CreateW(fwdFile1, fwdFile2, ref tableHandle, lpTableCustomDet, lpTableHyphDet);

            if (!CheckFunctionResult(returnVal, "BRLTRN_CreateW"))

            { SetForwardTableHandle(IntPtr.Zero); return returnVal; }

            SetForwardTableHandle(tableHandle);//our handle to the table that we will be working from
                                               //now we map the duxbury 2800 codes to some ISO8859 characters.  This is done because
                                               //using unicode seems to cause us some grief in the dox engine calls
            if (System.Environment.Is64BitProcess)
                returnVal = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury64.BRLTRN_Map2800(GetForwardTableHandle(), 0, 1);
            else
                returnVal = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury32.BRLTRN_Map2800(GetForwardTableHandle(), 0, 1);
            if (!CheckFunctionResult(returnVal, "BRLTRN_Map2800"))
            { SetForwardTableHandle(IntPtr.Zero); return returnVal; }


            string backFile1 = System.IO.Path.Combine(DuxburyTablePath, TranslatorConfig.BackFile1);
            string backFile2 = System.IO.Path.Combine(DuxburyTablePath, TranslatorConfig.BackFile2);
            // tableHandle still holds the forward handle when it is passed by ref here. On success
            // the engine overwrites it, and it is stored as the backward handle.
            if (System.Environment.Is64BitProcess)
                returnVal = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury64.BRLTRN_CreateW(backFile1, backFile2, ref tableHandle, lpTableCustomDet, lpTableHyphDet);
            else
                returnVal = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury32.BRLTRN_CreateW(backFile1, backFile2, ref tableHandle, lpTableCustomDet, lpTableHyphDet);
            if (!CheckFunctionResult(returnVal, "returnVal = BRLTRN_CreateW(BackTableFile1, BackTableFile2,..."))
            { SetBackwardTableHandle(IntPtr.Zero); return returnVal; }

            SetBackwardTableHandle(tableHandle);//our handle to the table that we will be working from
                                                //now we map the duxbury 2800 codes to some ISO8859 characters.  This is done because
                                                //using unicode seems to cause us some grief in the dox engine calls
            if (System.Environment.Is64BitProcess)
                returnVal = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury64.BRLTRN_Map2800(GetBackwardTableHandle(), 1, 0);
            else
                returnVal = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury32.BRLTRN_Map2800(GetBackwardTableHandle(), 1, 0);
            return returnVal;
        }

        /// <summary>
        /// Get the version of the Duxbury Library
        /// </summary>
        /// <returns></returns>
        public static string GetVersion()

        {
            ushort major = 0;
            ushort minor = 0;
            ushort response;

            if (System.Environment.Is64BitProcess)
                response = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury64.BRLTRN_Version(ref major, ref minor);
            else
                response = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury32.BRLTRN_Version(ref major, ref minor);

            if (!CheckFunctionResult(response, "BRLTRN_Version"))
                return "Unknown Duxbury Version";

            NLogger.Debug($"Duxbury Version: major-{major} minor-{minor}", "DBT", 144);
            return major.ToString() + "." + minor.ToString();
        }

        /// <summary>
        /// Destroy the translation engine
        /// </summary>
        public void Destroy()

        {
            NLogger.Debug("Destroy the duxbury translation tables", "DBT", 154);
            ushort response;

            if (System.Environment.Is64BitProcess)
            {
                response = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury64.BRLTRN_Destroy(GetForwardTableHandle());
                CheckFunctionResult(response, "BRLTRN_Destroy ForwardTableHandle");
                response = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury64.BRLTRN_Destroy(GetBackwardTableHandle());
            }
            else
            {
                response = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury32.BRLTRN_Destroy(GetForwardTableHandle());
                CheckFunctionResult(response, "BRLTRN_Destroy ForwardTableHandle");
                response = BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury32.BRLTRN_Destroy(GetBackwardTableHandle());
            }
            CheckFunctionResult(response, "BRLTRN_Destroy GetBackwardTableHandle");
            SetForwardTableHandle(IntPtr.Zero);
            SetBackwardTableHandle(IntPtr.Zero);
        }

        /// <summary>
        /// A failed licence check or empty text gives an empty result with cursor 0, and the engine
        /// is never called.
        /// </summary>
        public BrlTranslationResult Forward(string text, int cursorPosition)
        {
            if (_licenseCheckFailed())
                return new BrlTranslationResult(string.Empty, 0, string.Empty, 0);

            if (text == string.Empty)
                return new BrlTranslationResult(string.Empty, 0, string.Empty, 0);

            text = DuxburyMacros.ReplaceProblematicCharacters(text);

            string outputBraille;
            // The output buffer holds four chars per input char plus 4, for example 10 chars gives
            // 44. BufferSize is a ushort, so text must stay under 16383 chars or the size wraps.
            int outputLength = (text.Length * 4) + 4;
            char[] outputArray = new char[outputLength];
            DuxburyMacros.DuxburyResult result;
            ushort BufferSize = (ushort)outputLength;
            ushort OutputCursorPosition = 0;

            if (Grade == 1)
            {
                // The foreign prefix goes on first and the grade-1 prefix after it. After
                // translation they are removed in the reverse order.
                if (!string.IsNullOrEmpty(ForeignLngMethod2Forward))
                    text = AddForeignLngMethod2ForwardPrefix(text, ForeignLngMethod2Forward);

                text = AddGrade1Prefix(text);

            }

            if (StripCapitals())
            {
                text = AddNoCapsPrefix(text);
            }


            // The cursor is cast to ushort, so Back's cursor of -1 reaches the engine as 65535.
            if (!CheckFunctionResult(TranslateStringW(GetForwardTableHandle(), text, outputArray, BufferSize, (ushort)cursorPosition, ref OutputCursorPosition), "BRLTRN_TranslateStringW"))
                return new BrlTranslationResult(text, cursorPosition, String.Empty, 0);

            outputBraille = CharBufferToString(outputArray, 0, outputLength);  //get a string translation of the characters

            //remove the grade1 prefix
            if (Grade == 1)
            {
                outputBraille = RemoveGrade1Prefix(outputBraille);

                if (!string.IsNullOrEmpty(ForeignLngMethod2Forward))
                    outputBraille = RemoveForeignLngMethod2ForwardPrefix(outputBraille, ForeignLngMethod2Forward);
            }

            outputBraille = outputBraille.Replace('\u00A0', '⠀'); //no-break space may appear in the translation representing a space character
            result = DuxburyMacros.FwdMacroStripper(outputBraille, OutputCursorPosition);
            return new BrlTranslationResult(text, cursorPosition, result.Translation, result.Position);
        }
        /// <summary>
        /// Whitespace counts as braille here. An empty string returns true, and a null string
        /// throws from the foreach.
        /// </summary>
        public static bool IsUnicodeBrailleContent(string cs)
        {
            foreach (char c in cs)
            {
                // Braille blok: U+2800 → U+28FF 
                if (c < '\u2800' || c > '\u28FF')
                {
                    // dus geen braille
                    if (!char.IsWhiteSpace(c))
                        return false;
                }
            }

            return true;

        }

        public BrlTranslationResultEx ForwardWithFullPositions(string input, int cursorPosition)
        {
            if (_licenseCheckFailed())
                return new BrlTranslationResultEx(string.Empty, 0, string.Empty, 0, Array.Empty<ushort>());

            string inputText = input;
            bool isGrade2 = false;
            bool isLastChar = false;
            // Decided on the caller's input, before the sentinel or any prefix lengthens the text.
            if (cursorPosition >= input.Length)
                isLastChar = true;
            bool asIs = true;


            if (inputText == string.Empty)
                return new BrlTranslationResultEx(string.Empty, 0, string.Empty, 0, Array.Empty<ushort>());

            // Input that is already Unicode braille skips the engine. Space, no-break space, CR
            // and LF each become one blank cell, so the output length and the identity posMap stay
            // aligned with the input.
            if (IsUnicodeBrailleContent(input))
            {
                //geef gewoon dezelfde text terug. 
                //deze draait dan in dubbele braille
                ushort[] posMap = new ushort[input.Length];
                for (int n = 0; n < input.Length; n++)
                    posMap[n] = (ushort)n;

                string inputBrl = input.Replace(' ', '⠀').Replace('\u00A0', '⠀').Replace('\n', '⠀').Replace('\r', '⠀');

                return new BrlTranslationResultEx(input, cursorPosition, inputBrl, cursorPosition, posMap);

            }

            inputText = DuxburyMacros.ReplaceProblematicCharacters(inputText);

            // The sentinel is only added when the text does not already end with it. Only then is
            // isGrade2 set and the last braille char trimmed below.
            if (Grade == 2 && !inputText.EndsWith("ù"))

            {
                // append a char not used in other translations
                // this char will be the end of the so result should not change. 
                inputText += "ù";
                isGrade2 = true;
            }

            int outputLength = (inputText.Length * 4) + 4;
            char[] outputArray = new char[outputLength];
            ushort outputSize = (ushort)outputLength;
            ushort[] outputPositions = new ushort[outputLength];
            ushort[] posMapTemp = new ushort[outputLength];
            ushort outputCount = 0;


            if (Grade == 1)
            {

                if (!string.IsNullOrEmpty(ForeignLngMethod2Forward))
                    inputText = AddForeignLngMethod2ForwardPrefix(inputText, ForeignLngMethod2Forward);

                inputText = AddGrade1Prefix(inputText);
            }

            // asIs is never set false, so the as-is prefix is always added and its 7 positions
            // always subtracted.
            if (asIs)
                inputText = AddAsIsPrefix(inputText);

            if (StripCapitals())
                inputText = AddNoCapsPrefix(inputText);

            if (!CheckFunctionResult(TranslateStringEx(GetForwardTableHandle(), null, inputText, outputArray, outputPositions, outputSize, ref outputCount), "BRLTRN_TranslateStringEx"))
                return new BrlTranslationResultEx(input, cursorPosition, string.Empty, 0, Array.Empty<ushort>());

            string outputBraille = CharBufferToString(outputArray, 0, outputLength); //get a string translation of the characters
            int removedPrefixPositions = 0;

            // Each prefix shifts the source positions by its length. Math.Max clamps at 0 before
            // the ushort cast, so a position of 3 minus 7 becomes 0 instead of wrapping to 65532.
            // These prefixes shift values only; no entries are skipped.
            if (StripCapitals())
            {
                int PrefixLength = 8;
                for (int i = 0; i < outputPositions.Length; i++)
                    outputPositions[i] = (ushort)Math.Max(0, outputPositions[i] - PrefixLength);

                removedPrefixPositions = 0;
            }

            if (asIs)
            {
                int PrefixLength = 7;
                for (int i = 0; i < outputPositions.Length; i++)
                    outputPositions[i] = (ushort)Math.Max(0, outputPositions[i] - PrefixLength);

                removedPrefixPositions = 0;
            }
            // With grade 1 the first 5 entries are skipped in the copy below, so the shift starts
            // at index 5. For example, with no caps or foreign prefix, entry 5 with value 12
            // becomes 12 - 7 - 5 = 0 and lands at posMapTemp[0].
            if (Grade == 1)
            {
                outputBraille = RemoveGrade1Prefix(outputBraille);

                int removedPrefix = 5;
                for (int i = removedPrefix; i < outputPositions.Length; i++)
                    outputPositions[i] = (ushort)Math.Max(0, outputPositions[i] - removedPrefix);

                removedPrefixPositions = removedPrefix;

                if (!String.IsNullOrEmpty(ForeignLngMethod2Forward))
                {
                    outputBraille = RemoveForeignLngMethod2ForwardPrefix(outputBraille, ForeignLngMethod2Forward);
                    int PrefixLength = 8;
                    for (int i = 0; i < outputPositions.Length; i++)
                        outputPositions[i] = (ushort)Math.Max(0, outputPositions[i] - PrefixLength);

                    // The foreign prefix adds 8 more leading entries to skip, on top of the
                    // grade-1 five.
                    removedPrefixPositions += PrefixLength;
                }
            }
            else
                outputCount--; // remove the pos of the extra grade2 chars


            if (isGrade2)
            {
                outputBraille = outputBraille.Substring(0, outputBraille.Length - 1);
                outputCount--; // remove the pos of the extra grade2 chars
            }


            int EndoftranslationPositionPos = 0;

            // The number of positions kept after the skipped prefix entries. For example, 20
            // counted with 5 skipped keeps 15.
            int CountwithRemovedPrefix = outputCount - removedPrefixPositions;

            Array.Resize(ref posMapTemp, CountwithRemovedPrefix);
            Array.Copy(outputPositions, removedPrefixPositions, posMapTemp, 0, CountwithRemovedPrefix);


            outputBraille = outputBraille.Replace('\u00A0', '⠀'); //no-break space may appear in the translation representing a space character

            DuxburyMacros.DuxburyResultEx result;
            result = DuxburyMacros.FwdMacroStripperEx(outputBraille, posMapTemp);

            if (result.PosMap != null)
            {

                // When the cursor is at or past the end of the input, the output cursor is the
                // last braille char. It stays 0 when the stripper gives no PosMap.
                if (isLastChar)
                {
                    EndoftranslationPositionPos = result.Translation.Length - 1;
                }

            }


            BrlTranslationResultEx trResult;
            trResult = new BrlTranslationResultEx(input, cursorPosition, result.Translation, EndoftranslationPositionPos, result.PosMap);

            if (!isLastChar)
                trResult.OutputPos = trResult.RPosMap[cursorPosition];

            return trResult;

        }

        public BrlTranslationResult Back(string braille, int brlCursorPosition)
        {
            if (_licenseCheckFailed())
                return new BrlTranslationResult(string.Empty, 0, string.Empty, 0);

            if (braille == string.Empty)
                return new BrlTranslationResult(string.Empty, 0, string.Empty, 0);

            BrlTranslationResult result;

            // Back uses four chars per braille cell plus 20, for example 10 cells gives 60, with
            // the same ushort limit on size.
            int buffer_length = (braille.Length * 4) + 20;
            char[] pOutput = new char[buffer_length];
            string translated;
            ushort output_buffer_size = (ushort)buffer_length;
            ushort output_cursor_position = 0;

            if (Grade == 1)
            {
                if (!String.IsNullOrEmpty(ForeignLngMethod2Forward))
                    braille = AbstractDuxburyBrailleTranslator.AddForeignLngMethod2ForwardPrefix(braille, ForeignLngMethod2Forward);

                braille = AbstractDuxburyBrailleTranslator.AddGrade1Prefix(braille);
            }

            if (!CheckFunctionResult(TranslateStringW(GetBackwardTableHandle(), braille, pOutput, output_buffer_size, (ushort)brlCursorPosition, ref output_cursor_position), "function BackTranslate:"))
                return new BrlTranslationResult(braille, brlCursorPosition, String.Empty, 0);

            translated = CharBufferToString(pOutput, 0, buffer_length);  //get a string translation of the characters
            if (Grade == 1)
            {
                translated = AbstractDuxburyBrailleTranslator.RemoveGrade1Prefix(translated);

                if (!String.IsNullOrEmpty(ForeignLngMethod2Forward))
                    translated = AbstractDuxburyBrailleTranslator.RemoveForeignLngMethod2ForwardPrefix(translated, ForeignLngMethod2Forward);
            }
            result = new BrlTranslationResult(braille, brlCursorPosition, translated, output_cursor_position);

            // hier: Back-vertalingen met macro's mogen niet vertaald worden door Forward
            // dit geeft vreemde niet logische resultaten om in de tekst te verwerken.
            // dus als backtranslate een macro produceerde dan wordt het een lege string.

            if (result != null)
            {
                string translated0 = result.Translated;

                string translated1 = DuxburyMacros.SubstituteDuxburyMacrosBack(translated0);
                // The result only changes when the back-translation held a macro. If substitution
                // leaves nothing, the result is empty with cursor 0.
                if (!translated1.Equals(translated0))
                {
                    if (String.IsNullOrEmpty(translated1))
                        return new BrlTranslationResult(braille, 0, String.Empty, 0);


                    // The substituted text is translated forward again, so the result pairs text
                    // with braille that Forward itself produces. Both cursors are reset to 0.
                    result = Forward(translated1, -1);
                    if (result != null)
                        return new BrlTranslationResult(result.Translated, 0, translated1, 0);
                }

            }

            return result;

        }

        /// <summary>
        /// Static function allowing for more efficient translation using a single table_handle instead of a table file path and name
        /// </summary>
        /// <param name="hEngine"></param>
        /// <param name="lpInput"></param>
        /// <param name="lpOutput"></param>
        /// <param name="wOutputSize"></param>
        /// <param name="wInputCursorPos"></param>
        /// <param name="pwOutputCursorPos"></param>
        /// <returns></returns>



        public static ushort TranslateStringW(IntPtr hEngine, string lpInput, char[] lpOutput, ushort wOutputSize, ushort wInputCursorPos, ref ushort pwOutputCursorPos)
        {
            if (System.Environment.Is64BitProcess)
                return BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury64.BRLTRN_TranslateStringW(hEngine, lpInput, lpOutput, wOutputSize, wInputCursorPos, ref pwOutputCursorPos);
            else
                return BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury32.BRLTRN_TranslateStringW(hEngine, lpInput, lpOutput, wOutputSize, wInputCursorPos, ref pwOutputCursorPos);
        }



        /// <summary>
        /// Static function allowing for more efficient translation using a single table_handle instead of a table file path and name
        /// </summary>
        /// <param name="hEngine"></param>
        /// <param name="state"></param>
        /// <param name="lpInput"></param>
        /// <param name="lpOutput"></param>
        /// <param name="inputPositions"></param>
        /// <param name="outputSize"></param>
        /// <param name="outputLen"></param>
        /// <returns></returns>

        public static ushort TranslateStringEx(IntPtr hEngine, long[] state, string lpInput, char[] lpOutput, ushort[] inputPositions, ushort outputSize, ref ushort outputLen)
        {
            if (System.Environment.Is64BitProcess)
                return BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury64.BRLTRN_TranslateStringEx(hEngine, state, lpInput, lpOutput, inputPositions, outputSize, ref outputLen);
            else
                return BrailleTranslationLib.TranslationEngines.Duxbury.Duxbury32.BRLTRN_TranslateStringEx(hEngine, state, lpInput, lpOutput, inputPositions, outputSize, ref outputLen);
        }

        public int GetSupportedGrade()
        {
            return (int)TranslatorConfig.Grade;
        }

        public string GetTransID()
        {
            return TranslatorConfig.TableId;
        }

        /// <summary>
        /// Returns true if this translation needs also to be processed for computer braille.  This way translation translating text to braille can cause two sets of code to run. 
        /// </summary>
        /// <returns></returns>
        public bool IsComputerBrailleTranslator()
        {
            return TranslatorConfig.IsComputerBraille;
        }

        /// <summary>
        /// What kind of translation is this. Used to set the video button on and off.
        /// </summary>
        /// <returns></returns>
        public bool IsLearningTable()
        {
            return TranslatorConfig.IsLearningTable;
        }

        /// <summary>
        /// Returns true if this translation should include strip capitals
        /// </summary>
        /// <returns></returns>
        public bool StripCapitals()
        {
            return TranslatorConfig.StripCapitals;
        }


    }
}
