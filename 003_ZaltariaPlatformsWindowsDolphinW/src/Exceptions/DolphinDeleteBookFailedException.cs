using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions
{
    /// <summary>
    /// Signals a failed delete by type only, with no detail attached.
    /// </summary>
    public class DolphinDeleteBookFailedException : Exception
    {
        /// <summary>
        /// Takes no arguments; callers can tell this case apart only by type.
        /// </summary>
        public DolphinDeleteBookFailedException()
            : base() { }
    }
}
