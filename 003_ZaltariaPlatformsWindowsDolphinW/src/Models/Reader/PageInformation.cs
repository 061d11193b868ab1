/*
 * Describes one page of a book with its position, text, audio length and relative position, built
 * from single values or from a CliPageInformation that forwards to the main constructor.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Reader
{
    [ExcludeFromCodeCoverage]
    public class PageInformation
    {
        /// <summary>
        /// The constructor always replaces this empty-string start value, so a null text argument
        /// still leaves Text null.
        /// </summary>
        private string _text = string.Empty;

        public PageInformation(int position, string text, double audioLength, double relativePosition)
        {
            Position = position;
            Text = text;    
            AudioLength = audioLength;
            RelativePosition = relativePosition;
        }

        public PageInformation(CliPageInformation information) :this (information.position, information.text, information.audioLength, information.relativePosition)
        {
            
        }

        public int Position { get; }

        public string Text 
        { 
            get => _text;
            private set => _text = value; 
        }
        
        public double AudioLength { get; }

        public double RelativePosition { get; }
    }
}
