using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace CommonLib.Utils;

/// <summary>
/// The Win32 declarations the suite calls.
/// </summary>
public static class WindowsApi
{
    public static class Constants
    {
        public const int SW_RESTORE = 9;
    }

    public enum SW
    {
        SW_HIDE = 0,
    }

    [Flags]
    public enum RegistryNotify : uint
    {
        RegNotifyChangeLastSet = 0x4,
    }

    [DllImport("user32", SetLastError = true)]
    public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

    [DllImport("user32", SetLastError = true)]
    public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

    /// <summary>
    /// The error code the last Win32 call above left behind.
    /// </summary>
    public static int GetLastError() => Marshal.GetLastPInvokeError();

    [DllImport("user32")]
    public static extern bool IsIconic(IntPtr hWnd);

    [DllImport("user32")]
    public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

    [DllImport("user32")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32", SetLastError = true)]
    public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

    [DllImport("user32", SetLastError = true)]
    public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

    [DllImport("user32", SetLastError = true)]
    public static extern IntPtr SetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

    [DllImport("advapi32", SetLastError = true)]
    public static extern int RegNotifyChangeKeyValue(SafeRegistryHandle hKey, bool watchSubtree, RegistryNotify notifyFilter, SafeWaitHandle hEvent, bool asynchronous);
}
