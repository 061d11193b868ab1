/*
 * Shared process exit codes: success, a generic error, and an MSI installation failure.
 */
using System;

namespace CommonLib.Constants
{
    public static class ProcessConstants
    {
        public const Int32 DefaultSuccessExitCode = 0;
        public const Int32 DefaultErrorExitCode = -1;
        public const Int32 MsiInstallationErrorExitCode = 1603;
    }
}
