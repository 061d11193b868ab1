using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions
{
    /// <summary>
    /// The type alone marks this case; it carries no message or inner exception.
    /// </summary>
    public class DolphinAlreadyImportedException : Exception
    {
        /// <summary>
        /// Takes no arguments, so Message keeps the default Exception text.
        /// </summary>
        public DolphinAlreadyImportedException()
            : base() { }
    }
}
