/*
 * Holds five color values for a reader display (text, background and three highlights) as plain
 * strings. The constructor stores them unchanged and read-write properties expose them, so any
 * holder of the object can change a color after construction.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models
{
    public class ReaderTheme
    {
        private string _textColor;

        private string _backgroundColor;

        private string _sentenceHighlightColor;

        private string _wordHighlightColor;

        private string _textHighlightColor;

        // constructor which takes in the parameters textColor, backgroundColor, sentenceHighlightColor, wordHighlightColor, and textHighlightColor
        public ReaderTheme(
            string textColor,
            string backgroundColor,
            string sentenceHighlightColor,
            string wordHighlightColor,
            string textHighlightColor
        )
        {
            // Each argument is stored as given: no format or null check happens here, so callers
            // must pass values their renderer understands.
            _textColor = textColor;
            _backgroundColor = backgroundColor;
            _sentenceHighlightColor = sentenceHighlightColor;
            _wordHighlightColor = wordHighlightColor;
            _textHighlightColor = textHighlightColor;
        }

        public string TextColor
        {
            get { return _textColor; }
            set { _textColor = value; }
        }

        public string BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; }
        }

        /// <summary>
        /// The three highlight colors are separate fields, so sentence, word and text highlights
        /// can each take their own value.
        /// </summary>
        public string SentenceHighlightColor
        {
            get { return _sentenceHighlightColor; }
            set { _sentenceHighlightColor = value; }
        }

        public string WordHighlightColor
        {
            get { return _wordHighlightColor; }
            set { _wordHighlightColor = value; }
        }

        public string TextHighlightColor
        {
            get { return _textHighlightColor; }
            set { _textHighlightColor = value; }
        }
    }
}
