using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions
{
    /// <summary>
    /// An aborted import, kept apart from the failed-import type.
    /// </summary>
    public class DolphinImportBookAbortedException : Exception
    {
        public DolphinImportBookAbortedException()
            : base() { }
    }
}
