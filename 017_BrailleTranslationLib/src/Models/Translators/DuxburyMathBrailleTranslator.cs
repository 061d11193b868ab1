/*
 * Back-translates math braille into LaTeX-style text through the native Duxbury BRLTRN engine,
 * choosing the 64-bit or 32-bit binding on every call from Environment.Is64BitProcess. The
 * constructor fixes the table directory and opens one engine handle with the configured back
 * tables, an optional secondary translator and an optional scrub table; every later call shares
 * that handle. Back checks the license callback, pads and optionally prefixes the input,
 * translates it into a fixed-size buffer and runs the Duxbury macro substitution on the result.
 * Destroy releases and zeroes the handle, so it belongs after the last Back call.
 */
using System;
using System.IO;
using Zaltaria.NLogger;
using BrailleTranslationLib.Enums;
using BrailleTranslationLib.Models.Translators.Macros;
using BrailleTranslationLib.Services.Interfaces;
using BrailleTranslationLib.TranslationEngines.Duxbury;

namespace BrailleTranslationLib.Models.Translators
{
    public class DuxburyMathBrailleTranslator : AbstractDuxburyBrailleTranslator, IMathBackTranslator
    {
        /// <summary>
        /// Directory prefix that ends in a separator; table file names are appended to it by plain
        /// string concatenation, not Path.Combine.
        /// </summary>
        private string _duxburyTablePath;

        private MathTranslatorConfig _config;

        /// <summary>
        /// Native BRLTRN handle owned by this instance; IntPtr.Zero when creation failed or after
        /// Destroy.
        /// </summary>
        private IntPtr _brltrn;

        /// <summary>
        /// Queried at the start of every Back call; when it returns true, Back returns an empty
        /// string without touching the engine.
        /// </summary>
        private readonly Func<bool> _licenseCheckFailed;

        public DuxburyMathBrailleTranslator(MathTranslatorConfig translatorConfig, Func<bool> licenseCheckFailed)
        {
            _duxburyTablePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DuxburyTablesFiles", "brltablemathdir");
            _duxburyTablePath += Path.DirectorySeparatorChar;

            Config = translatorConfig;
            _licenseCheckFailed = licenseCheckFailed;
            // Runs after DuxburyTablePath is set because Initialize reads the table directory
            // through that property.
            Initialize(translatorConfig);
        }

        public string DuxburyTablePath { get => _duxburyTablePath; set => _duxburyTablePath = value; }

        public MathTranslatorConfig Config { get => _config; set => _config = value; }

        private IntPtr GetBrltrn()
        {
            return _brltrn;
        }

        private void SetBrltrn(IntPtr val)
        {
            _brltrn = val;
        }

        /// <summary>
        /// Opens the engine and attaches optional tables in this order: create, map, secondary
        /// translator, scrub. It stops early on a failed create or a non-zero secondary-translator
        /// result, and otherwise returns the status of the last native call made.
        /// </summary>
        private ushort Initialize(MathTranslatorConfig config)
        {
            ushort res;

            var table1 = DuxburyTablePath + config.BackFile1;
            var table2 = DuxburyTablePath + config.BackFile2;
            var translatorTable = DuxburyTablePath + config.SecondaryBrailleTable;
            var scanningControlTable = DuxburyTablePath + config.SecondaryScanningControlTable;
            var scrubTable = DuxburyTablePath + config.ScrubTable;

            string openMsg;
            string numberSignChar;

            var brltHandle = IntPtr.Zero;
            openMsg = string.Empty;
            // The number-sign table is a fixed file name in the same directory and does not come
            // from the config.
            numberSignChar = DuxburyTablePath + @"tnr.ctb";

            if (Environment.Is64BitProcess)
            {
                res = Duxbury64.BRLTRN_CreateW(table1, table2, ref brltHandle, openMsg, numberSignChar);
            }
            else
            {
                res = Duxbury32.BRLTRN_CreateW(table1, table2, ref brltHandle, openMsg, numberSignChar);
            }

            // The native call may already have written brltHandle, so on failure the field is set
            // to IntPtr.Zero explicitly instead of storing that value.
            if (!CheckFunctionResult(res, "BRLTRN_CreateW"))
            {
                SetBrltrn(IntPtr.Zero);
                return res;
            }

            SetBrltrn(brltHandle);

            if (Environment.Is64BitProcess)
            {
                res = Duxbury64.BRLTRN_Map2800(GetBrltrn(), 0x01, 0x00);
            }
            else
            {
                res = Duxbury32.BRLTRN_Map2800(GetBrltrn(), 0x01, 0x00);
            }

            // The secondary translator is added when either of its two names is set; if one is
            // empty, its path is just the bare table directory.
            if (!string.IsNullOrEmpty(config.SecondaryBrailleTable) || !string.IsNullOrEmpty(config.SecondaryScanningControlTable))
            {
                if (Environment.Is64BitProcess)
                {
                    res = Duxbury64.BRLTRN_AddSecondaryTranslator(GetBrltrn(), translatorTable, scanningControlTable);
                }
                else
                {
                    res = Duxbury32.BRLTRN_AddSecondaryTranslator(GetBrltrn(), translatorTable, scanningControlTable);
                }

                // This failure is logged directly and ends setup, so no scrub table is added after
                // it.
                if (res != 0)
                {
                    NLogger.Error("BRLTRN_AddSecondaryTranslator", null, "MathTranslatorDuxbury.cs", 85);
                    return res;
                }
            }

            if (!string.IsNullOrEmpty(config.ScrubTable))
            {
                var ignoreCase = 0x02; // In Duxbury: BRLTRN_SCRUB_IGNORE_CASE

                if (Environment.Is64BitProcess)
                {
                    res = Duxbury64.BRLTRN_AddScrub(GetBrltrn(), scrubTable, ignoreCase);
                }
                else
                {
                    res = Duxbury32.BRLTRN_AddScrub(GetBrltrn(), scrubTable, ignoreCase);
                }
            }

            return res;
        }

        private static string AddTechPrefix(string braille, string prefix)
        {
            return prefix + braille;
        }

        public string Back(string braille, int brlCursorPosition)
        {
            if (_licenseCheckFailed())
            {
                return string.Empty;
            }

            braille += " "; // Avoid bugs in Duxbury :  the cursor position needs to have something at its block.
            // Capacity is four output chars per input char plus 20, counted after the padding
            // space and before any prefix: "x+1" becomes "x+1 " (4 chars), giving 4*4+20 = 36.
            var maxOutput = (ushort)(braille.Length * 4 + 20);
            var buffer1 = new char[maxOutput];
            ushort cursorPosInOutput = 0;

            if (!string.IsNullOrEmpty(Config.TechnicalPassageIndicator))
            {
                // The indicator goes in front of the padded text, so the padding space stays at
                // the end.
                braille = AddTechPrefix(braille, Config.TechnicalPassageIndicator);
            }

            ushort outputLen;
            if (Environment.Is64BitProcess)
            {
                outputLen = Duxbury64.BRLTRN_TranslateStringW(GetBrltrn(), // BRLTRN handle, returned by BRLTRN_Create()
                                                              braille, // The braille string to be back translated.
                                                              buffer1, // buffer to receive the result.
                                                              maxOutput, // the maximum number of chars in the result
                                                              (ushort)brlCursorPosition,
                                                              ref cursorPosInOutput);
            }
            else
            {
                outputLen = Duxbury32.BRLTRN_TranslateStringW(GetBrltrn(), // BRLTRN handle, returned by BRLTRN_Create()
                                                              braille, // The braille string to be back translated.
                                                              buffer1, // buffer to receive the result.
                                                              maxOutput, // the maximum number of chars in the result
                                                              (ushort)brlCursorPosition,
                                                              ref cursorPosInOutput);
            }

            if (!CheckFunctionResult(outputLen, "BRLTRN_TranslateStringW"))
            {
                return string.Empty;
            }

            // The whole buffer up to maxOutput is converted. The macro step then deletes U+2061 to
            // U+2063 and turns each \big followed by decimal digits and l or r into the character
            // whose code point is those digits read as hexadecimal, e.g. \big41l becomes A (0x41).
            return DuxburyLaTeXMathMacros.SubstituteDuxburyMacrosBack(CharBufferToString(buffer1, 0, maxOutput));
        }

        /// <summary>
        /// Frees the native handle and zeroes the field; the status is checked but not returned, so
        /// callers cannot tell whether the release succeeded.
        /// </summary>
        public void Destroy()
        {
            ushort result;
            if (Environment.Is64BitProcess)
            {
                result = Duxbury64.BRLTRN_Destroy(GetBrltrn());
            }
            else
            {
                result = Duxbury32.BRLTRN_Destroy(GetBrltrn());
            }

            CheckFunctionResult(result, "BRLTRN_Destroy");
            SetBrltrn(IntPtr.Zero);
        }

        public int GetSupportedGrade()
        {
            return (int)BrailleGrade.Maths;
        }

        public string GetTransID()
        {
            // This translator exposes no translation ID, so any call to this method throws.
            throw new NotSupportedException();
        }
    }
}
