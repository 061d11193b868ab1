using System.Diagnostics;
using System.Runtime.InteropServices;
using CommonLib.Helpers;
using CommonLib.Utils;

namespace App.Views;

/// <summary>
/// One copy of the terminal at a time. Another copy is found by its process name; a copy whose
/// window is hidden is asked through a named event to show it, and the copy that owns the named
/// mutex is the one that stays.
/// </summary>
public static partial class AppInstanceManager
{
    private const int SW_RESTORE = 9;

    private static readonly string InstanceName = Process.GetCurrentProcess().ProcessName;

    private static readonly EventWaitHandle ShowRequest = new EventWaitHandle(false, EventResetMode.AutoReset, InstanceName + ".Show");

    private static readonly Mutex Instance = new Mutex(false, InstanceName + ".Instance");

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool AllowSetForegroundWindow(int dwProcessId);

    /// <summary>
    /// How another copy of the terminal runs, if one does.
    /// </summary>
    public static LaunchState GetLaunchState(out Process process)
    {
        int currentId = Environment.ProcessId;
        process = Process.GetProcessesByName(InstanceName).FirstOrDefault(other => other.Id != currentId);
        if (process == null)
        {
            return LaunchState.NotRunning;
        }

        // A hidden window gives no main window handle.
        return process.MainWindowHandle == IntPtr.Zero ? LaunchState.RunningInBackground : LaunchState.MainWindowOpened;
    }

    /// <summary>
    /// Brings the other copy's open main window to the front.
    /// </summary>
    public static void BringToFront(Process process)
    {
        IntPtr handle = process.MainWindowHandle;
        if (WindowsApi.IsIconic(handle))
        {
            WindowsApi.ShowWindow(handle, SW_RESTORE);
        }

        WindowsApi.SetForegroundWindow(handle);
    }

    /// <summary>
    /// Lets the other copy take the foreground and asks it to show its window. False, with the
    /// error code set, when the foreground cannot be handed over.
    /// </summary>
    public static bool RequestShowWindow(Process process)
    {
        if (!AllowSetForegroundWindow(process.Id))
        {
            return false;
        }

        return ShowRequest.Set();
    }

    /// <summary>
    /// Runs the action on the dispatcher each time another copy asks this one to show its window.
    /// </summary>
    public static void RegisterShowRequestHandler(Action showMainWindow)
    {
        ThreadPool.RegisterWaitForSingleObject(ShowRequest, (state, timedOut) => DispatcherHelper.Dispatcher.Invoke(showMainWindow), null, Timeout.Infinite, false);
    }

    /// <summary>
    /// True when another copy owns the instance, so this one must not go on.
    /// </summary>
    public static bool IsOwnedByAnotherInstance()
    {
        try
        {
            return !Instance.WaitOne(0);
        }
        catch (AbandonedMutexException)
        {
            // A copy that ended without releasing it hands it over.
            return false;
        }
    }

    /// <summary>
    /// Ends this copy.
    /// </summary>
    public static void ExitProcess()
    {
        Environment.Exit(0);
    }
}
