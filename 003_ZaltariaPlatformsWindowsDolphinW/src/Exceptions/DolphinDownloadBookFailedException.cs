using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions
{
    /// <summary>
    /// The native failure text is carried in a separate field.
    /// </summary>
    public class DolphinDownloadBookFailedException : Exception
    {
        public readonly string DolphinMessage;

        /// <summary>
        /// A failure with no native text; DolphinMessage stays null.
        /// </summary>
        public DolphinDownloadBookFailedException()
            : base() { }

        /// <summary>
        /// The message goes only to DolphinMessage; Exception.Message keeps the default text.
        /// </summary>
        public DolphinDownloadBookFailedException(string message)
            : base()
        {
            DolphinMessage = message;
        }
    }
}
