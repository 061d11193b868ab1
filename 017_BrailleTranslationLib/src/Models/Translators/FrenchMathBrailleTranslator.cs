/*
 * Back-translates French math braille to TeX by passing the input to a FrenchMathsBraille2TeX
 * instance created once in the constructor, with each call gated by a license callback as in the
 * Duxbury translator.
 */
using System;

using BrailleTranslationLib.Enums;
using BrailleTranslationLib.Services.Interfaces;
using BrailleTranslationLib.TranslationEngines.FrenchMaths;

namespace BrailleTranslationLib.Models.Translators
{
    public class FrenchMathBrailleTranslator : IMathBackTranslator
    {
        private readonly FrenchMathsBraille2TeX _frenchMathsBraille2TeXBackTranslator;
        private readonly Func<bool> _licenseCheckFailed;


        public FrenchMathBrailleTranslator(Func<bool> licenseCheckFailed)
        {
            _frenchMathsBraille2TeXBackTranslator = new FrenchMathsBraille2TeX();
            _licenseCheckFailed = licenseCheckFailed;
        }

        /// <summary>
        /// The cursor position is ignored, and a failed license check yields an empty string.
        /// </summary>
        public string Back(string braille, int brlCursorPosition)
        {
            if (_licenseCheckFailed())
            {
                return string.Empty;
            }

            if (_frenchMathsBraille2TeXBackTranslator == null)
            {
                return string.Empty;
            }

            return _frenchMathsBraille2TeXBackTranslator.BackTranslate(braille);
        }

        public int GetSupportedGrade()
        {
            return (int)BrailleGrade.Maths;
        }

        public string GetTransID()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Left empty because, unlike the Duxbury translator, this one holds no native handle to
        /// release.
        /// </summary>
        public void Destroy()
        {
        }
    }
}
