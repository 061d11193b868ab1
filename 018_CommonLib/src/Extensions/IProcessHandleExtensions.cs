/*
 * Starts a process handle, waits for it and turns every outcome into an exit code. The shared
 * default error code is returned for a null handle, a missing exit code or a thrown exception. A
 * non-null handle is always disposed, whatever happens.
 */
using CommonLib.Constants;
using CommonLib.Services.Processes.Interfaces;
using Zaltaria.NLogger;

namespace CommonLib.Extensions;

public static class IProcessHandleExtensions
{
    public static int StartAndWaitForExit(this IProcessHandle process)
    {
        if (process == null)
        {
            NLogger.Warn("Waiting for exit, but the process is null");
            return ProcessConstants.DefaultErrorExitCode;
        }

        int exitCode;

        try
        {
            process.Start();
            process.WaitForExit();
            exitCode = process.ExitCode ?? ProcessConstants.DefaultErrorExitCode;
        }
        catch (Exception ex)
        {
            NLogger.Error("An error occurred while starting the process", ex);

            exitCode = ProcessConstants.DefaultErrorExitCode;
        }
        finally
        {
            process.Dispose();
        }

        return exitCode;
    }
}
