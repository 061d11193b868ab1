using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions
{
    /// <summary>
    /// Carries no URL or message; the type alone names the case.
    /// </summary>
    public class DolphinDownloadBookInvalidUrlException : Exception
    {
        public DolphinDownloadBookInvalidUrlException()
            : base() { }
    }
}
