/*
 * Handles this application's own instances and builds msiexec processes. IsAlreadyRunning and
 * EnsureSingleInstanceOnStartup both match processes by the current process name. The first brings
 * another instance's main window forward and reports true. The second kills every other instance,
 * then brings the current window forward. The msiexec factories only create handles through the
 * given process service and do not start them.
 */
#region Using Directives

using CommonLib.Services.Processes.Interfaces;
using Zaltaria.NLogger;
using System.Diagnostics;

#endregion

namespace CommonLib.Helpers
{
    public static class ProcessHelper
    {
        public static bool IsAlreadyRunning()
        {
            var currentProcess = Process.GetCurrentProcess();
            
            // The name match includes the current process itself, which the loop skips by
            // comparing ids.
            var processes = Process.GetProcessesByName(currentProcess.ProcessName);
            foreach (var process in processes)
            {
                if (process.Id != currentProcess.Id)
                {
                    SetWindowToForeground(process);
                    return true;
                }
            }

            return false;
        }
        public static void EnsureSingleInstanceOnStartup()
        {
            var currentProcess = Process.GetCurrentProcess();
            var processes = Process.GetProcessesByName(currentProcess.ProcessName);
            // More than one match means at least one other instance exists; each one whose id
            // differs from this process is killed.
            if (processes.Length > 1)
            {
                NLogger.Info($"There are {processes.Length} processes running the application; this process will exit silently if an exiting process is not found");
                foreach (var process in processes)
                {
                    NLogger.Debug($"Currently running id: {process.Id}, path: {process.MainModule?.FileName}");
                    // Kill every other running instance, keeping the current process
                    if (process.Id != currentProcess.Id)
                    {
                        NLogger.Info("...the current process is redundant, exiting (its main window will presumably contain a registered shell fault!)");
                        process.Kill();
                    }
                }
            }

            SetWindowToForeground(currentProcess);
        }

        public static void SetWindowToForeground(Process process)
        {
            var executableHwnd = process.MainWindowHandle;

            // A minimized window is restored first, since making an iconic window the foreground
            // window would leave it minimized.
            if (Utils.WindowsApi.IsIconic(executableHwnd))
            {
                Utils.WindowsApi.ShowWindow(executableHwnd, Utils.WindowsApi.Constants.SW_RESTORE);
            }

            Utils.WindowsApi.SetForegroundWindow(executableHwnd);
        }

        public static void KillCurrentProcess()
        {
            var process = Process.GetCurrentProcess();
            process.Kill();
        }

        /// <summary>
        /// Builds a silent install: /i installs the package and /qn suppresses all UI; the path is
        /// quoted so spaces in it survive.
        /// </summary>
        public static IProcessHandle CreateMsiexecInstallationProcess(string msiFilePath, IProcessService processService)
        {
            var arguments = new List<string>
            {
                "/i",
                $"\"{msiFilePath}\"",
                "/qn"
            };
            return processService.CreateProcess("msiexec.exe", arguments);
        }

        /// <summary>
        /// /f repairs an already installed package instead of installing it, again with no UI.
        /// </summary>
        public static IProcessHandle CreateMsiexecRepairProcess(string msiFilePath, IProcessService processService)
        {
            var arguments = new List<string>
            {
                "/f",
                $"\"{msiFilePath}\"",
                "/qn"
            };
            return processService.CreateProcess("msiexec.exe", arguments);
        }
    }
}
