using BrailleTranslationLib.Services.Interfaces;
using System.Collections.Generic;

/// <summary>
/// Extended translation service which adds support for translation of nodes, composed of JSON-like model.
/// </summary>
public interface IMathBrailleTranslator : IBaseMathTranslationService
{
    /// <summary>
    /// Creates braille ASCII expression for the specified math services.
    /// </summary>
    /// <param name="expression" >Mathematical expression in LaTeX</param>
    /// <returns>Braille ASCII expression for the specified math expression.</returns>
    string Translate(string expression);

    /// <summary>
    /// Creates braille ASCII expression for the specified JSON like object model.
    /// </summary>
    /// <param name="expression" >JSON like object model</param>
    /// <returns>Braille ASCII expression for the specified math expression.</returns>
    string Translate(System.Collections.Generic.List<object> expression);

    /// <summary>
    /// Sets the braille math code that later translations use.
    /// </summary>
    void SetMathCode(string mathCode);
}
