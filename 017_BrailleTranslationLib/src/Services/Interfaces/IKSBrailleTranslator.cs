using BrailleTranslationLib.Models;

namespace BrailleTranslationLib.Services.Interfaces
{
    /// <summary>
    /// Braille translation interface
    /// </summary>
    public interface IKSBrailleTranslator
    {
        /// <summary>
        /// Translate to braille
        /// </summary>
        /// <param name="text">Text to translate</param>
        /// <param name="cursorPosition">The cursor position (function will return the translated position)</param>
        /// <returns>Braille translation with cursor position</returns>
        BrlTranslationResult Forward(string text, int cursorPosition);

        /// <summary>
        /// Translate to braille with full position mappings (inputToOutPos array).
        /// Returns positions for all input cursor positions, not just one cursor position.
        /// </summary>
        /// <param name="text">Text to translate</param>
        /// <param name="cursorPosition">Primary cursor position</param>
        /// <returns>Braille translation with input/output character position mappings</returns>
        BrlTranslationResultEx ForwardWithFullPositions(string text, int cursorPosition);

        /// <summary>
        /// Translate to text
        /// </summary>
        /// <param name="braille">Braille to translate</param>
        /// <param name="brlCursorPosition">The cursor position (function will return the translated position)</param>
        /// <returns>Text translation with cursor position</returns>
        BrlTranslationResult Back(string braille, int brlCursorPosition);
                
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
        /// Returns if this is a computer braille translator
        /// </summary>
        /// <returns>boolean</returns>
        bool IsComputerBrailleTranslator();

        /// <summary>
        /// Returns if forward only pattern
        /// </summary>
        /// <returns>boolean</returns>
        bool IsLearningTable();

        /// <summary>
        /// Ends the translator's use. The interface does not derive from IDisposable, so a using
        /// block cannot call this, and each owner has to call it directly when finished, on error
        /// paths too. Nothing here defines what Forward, ForwardWithFullPositions, Back or the
        /// table queries do after this call, so do not rely on any member once it has run.
        /// </summary>
        void Destroy();
    }
 
}
