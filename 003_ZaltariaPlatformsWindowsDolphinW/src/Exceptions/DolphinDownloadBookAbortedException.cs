using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions
{
    /// <summary>
    /// An aborted download, kept apart from the failed-download type.
    /// </summary>
    public class DolphinDownloadBookAbortedException : Exception
    {
        public DolphinDownloadBookAbortedException()
            : base() { }
    }
}
