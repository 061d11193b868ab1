/*
 * Restarts the application through a temporary batch script. The script polls the task list once a
 * second until the given process id is gone, starts the executable with the optional arguments and
 * deletes itself. It runs as a separate hidden process, so it outlives the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace CommonLib.Helpers;
public class RelaunchHelper
{
    [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
    public static extern uint RegisterApplicationRestart(string? pwzCommandLine, RestartFlags dwFlags);
    public static void RestartMSIApplication(string exePath, int processId, string? arguments = null)
    {
        var tempFilePath = Path.Combine(Path.GetTempPath(), $"restart-{Guid.NewGuid()}.cmd");
        var argumentsList = string.IsNullOrWhiteSpace(arguments) ? string.Empty : $"{arguments}";
        // FIND leaves ERRORLEVEL 0 while the process id still appears in TASKLIST output, which
        // keeps the script looping.
        File.WriteAllText(tempFilePath, 
            $"""
            @ECHO OFF
            :WAIT_FOR_TERMINATION
            TASKLIST /FI "PID eq {processId}" 2>&1 | FIND /I "{processId}"
            @ECHO ON
            IF NOT ERRORLEVEL 1 (
            TIMEOUT /T 1 /NOBREAK >nul
            GOTO :WAIT_FOR_TERMINATION
            )
            @ECHO OFF
            START "" "{exePath}" {argumentsList}
            DEL "%~f0" & EXIT
            """);

        Process.Start(new ProcessStartInfo()
        {
            FileName = tempFilePath,
            WindowStyle = ProcessWindowStyle.Hidden,
            CreateNoWindow = true
        });
    }

    /// <summary>
    /// The values match the flag bits that the Windows RegisterApplicationRestart function,
    /// declared above, accepts as dwFlags.
    /// </summary>
    [Flags]
    public enum RestartFlags : int
    {
        NONE = 0,
        RESTART_NO_CRASH = 1,
        RESTART_NO_HANG = 2,
        RESTART_NO_PATCH = 4,
        RESTART_NO_REBOOT = 8
    }
}
