using System;
using System.Runtime.InteropServices;

// Allow use of native Windows API functions.
internal static class WindowActivator
{
    [DllImport("User32.dll")]
    public static extern bool IsIconic(IntPtr handle);
    [DllImport("User32.dll")]
    public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    [DllImport("user32.dll", SetLastError = true)]
    public static extern void SetForegroundWindow(IntPtr hWnd);

    /// <summary>
    /// If no instance is running, <c>false</c> is returned. Otherwise, that process is brought to the front and <c>true</c> is returned.
    /// </summary>
    public static bool ActivateOtherInstance()
    {
        var thisProcess = System.Diagnostics.Process.GetCurrentProcess();
        // Matches on process name only, so any process with the same executable name counts, and
        // only the first other one found is activated.
        foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcessesByName(thisProcess.ProcessName))
        {
            // Skips this process, which shares the name.
            if (process.Id != thisProcess.Id)
            {
                ActivateProcessWindow(process);
                return true;
            }
        }
        return false;
    }

    public static void ActivateProcessWindow(System.Diagnostics.Process toSetForeground)
    {
        IntPtr handle = toSetForeground.MainWindowHandle;
        // A minimized window is shown again first; otherwise it would stay minimized.
        if (IsIconic(handle))
        {
            ShowWindow(handle, CommonLib.Utils.WindowsApi.Constants.SW_RESTORE);
        }
        SetForegroundWindow(handle);
    }

    public static void KillCurrentProcess()
    {
        var thisProcess = System.Diagnostics.Process.GetCurrentProcess();
        thisProcess.Kill();
    }
}
