using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions
{
    /// <summary>
    /// Carries no reason text; callers can only tell that login failed.
    /// </summary>
    public class DolphinLoginFailedException : Exception
    {
        public DolphinLoginFailedException()
            : base() { }
    }
}
