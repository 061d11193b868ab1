namespace BrailleTranslationLib.Services.Interfaces
{
    /// <summary>
    /// Maths braille back to LaTeX.
    /// </summary>
    public interface IBaseMathTranslationService
    {
        string BackTranslateToLatex(string brailleExpression);
    }
}
