/*
 * Contract for turning MathML or LaTeX into braille, speech or MathML, and for closing and
 * disposing a Chrome driver.
 */
namespace WebDriverLib.Services.Interfaces
{
    public interface IMathProviderService
    {
        string GetBrailleFromMathML(string mathML);
        string GetSpeechForMathML(string mathML);
        void CloseAndDisposeChromeDriver();
        string GetMathMLFromLatex(string latex);
        string GetSpeechFromLatex(string latex);
    }
}
