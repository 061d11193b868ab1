using System;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions
{
    /// <summary>
    /// Signals a failed import by type only, with no native detail.
    /// </summary>
    public class DolphinImportBookFailedException : Exception
    {
        public DolphinImportBookFailedException()
            : base() { }
    }
}
