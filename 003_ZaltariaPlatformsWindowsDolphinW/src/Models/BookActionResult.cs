/*
 * Pairs a BookActionType with a BookActionResultStatus and a message; all three are set in the
 * constructor and can be changed afterwards through plain properties.
 */
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models
{
    public class BookActionResult
    {
        private BookActionType _type;

        private BookActionResultStatus _status;

        private string _message;

        /// <summary>
        /// Stores the three values as given, with no check on the message.
        /// </summary>
        public BookActionResult(BookActionType type, BookActionResultStatus status, string message)
        {
            _type = type;
            _status = status;
            _message = message;
        }
        public BookActionType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        public BookActionResultStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }
    }
}
