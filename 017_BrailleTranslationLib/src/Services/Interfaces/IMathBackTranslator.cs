namespace BrailleTranslationLib.Services.Interfaces
{
    /// <summary>
    /// Backtranslation interface for math
    /// </summary>
    public interface IMathBackTranslator
    {
        /// <summary>
        /// Translate to text
        /// </summary>
        /// <param name="braille">Braille to translate</param>
        /// <param name="brlCursorPosition">The cursor position (function will return the translated position)</param>
        /// <returns>Text</returns>
        string Back(string braille, int brlCursorPosition);
                
        /// <summary>
        /// Get the supported grade of the translation table
        /// </summary>
        /// <returns>Grade: 1 or 2</returns>
        int GetSupportedGrade();

        /// <summary>
        /// Gets the identifier of the Liblouis translation table
        /// </summary>
        /// <returns>Liblouis translation table id</returns>
        string GetTransID();

        /// <summary>
        /// This contract is not IDisposable either, so callers have to call Destroy themselves. No
        /// member is defined as usable after it has run.
        /// </summary>
        void Destroy();
    }
}
