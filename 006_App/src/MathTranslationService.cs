/*
 * Converts MathML text, or a list of speech-output objects, through MathCodeConverter using the
 * math code held in the inherited _prefMathCode field. SetMathCode replaces that code and then
 * reinitializes the base class's back-translator.
 */
using System.Collections.Generic;
using BrailleTranslationLib;
using BrailleTranslationLib.Services;
using BrailleTranslationLib.Services.Interfaces;

public sealed class MathTranslationService : BaseMathTranslationService, IMathBrailleTranslator, IBaseMathTranslationService {
    private readonly MathCodeConverter _mathCodeConverter;

    /// <summary>
    /// Starts with the math code read from resources until SetMathCode changes it.
    /// </summary>
    public MathTranslationService() {
        _mathCodeConverter = new MathCodeConverter();
        _translatorManager = new TranslatorManager(true);
        _prefMathCode = ResourceStrings.GetString(-1188423927);
    }

    public string Translate(string pMathML) {
        return _mathCodeConverter.Convert(_prefMathCode, pMathML);
    }

    public string Translate(List<object> pSpeakOutput) {
        return _mathCodeConverter.Convert(_prefMathCode, pSpeakOutput);
    }

    public void SetMathCode(string pMathCode) {
        _prefMathCode = pMathCode;
        // This runs after the assignment, so the base-class initializer already sees the new code
        // in _prefMathCode.
        base.InitializeMathBackTranslator();
    }
}
