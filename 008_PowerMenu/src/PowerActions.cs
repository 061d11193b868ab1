/*
 * Each public action first records an event kind as a per-user registry DWORD, then runs its
 * Windows power operation through a native call or the shutdown command. Lock and Sleep record
 * UNKNOW_EVENT. The registry write comes before the action, so the value is stored before a
 * restart, shutdown or logoff ends the session.
 */
using System.Diagnostics;
using CommonLib.Utils;
using Zaltaria.NLogger;
using Microsoft.Win32;

internal sealed class PowerActions : IOperationSteps
{
    /// <summary>
    /// Stored as its integer value, which follows declaration order (SHUTDOWN 0 to UNKNOW_EVENT 3),
    /// so reordering changes what is written.
    /// </summary>
    private enum PowerEvent
    {
        SHUTDOWN,
        RESTART,
        LOGOFF,
        UNKNOW_EVENT
    }

    public void Lock()
    {
        DeclareShortcutEventType(PowerEvent.UNKNOW_EVENT);
        WindowsApi.LockWorkStation();
    }

    public void Sleep()
    {
        DeclareShortcutEventType(PowerEvent.UNKNOW_EVENT);
        WindowsApi.SetSuspendState(false, true, true);
    }

    public void Restart()
    {
        DeclareShortcutEventType(PowerEvent.RESTART);
        // Restart with /f to force-close applications and /t 0 for no delay.
        Process.Start("shutdown", "/r /f /t 0");
    }

    public void ShutDown()
    {
        DeclareShortcutEventType(PowerEvent.SHUTDOWN);
        Process.Start("shutdown", "/s /f /t 0");
    }

    public void LogOff()
    {
        DeclareShortcutEventType(PowerEvent.LOGOFF);
        WindowsApi.ExitWindowsEx(0, 0);
    }

    /// <summary>
    /// A failed write is only logged, and the caller's power action still runs.
    /// </summary>
    private static void DeclareShortcutEventType(PowerEvent type)
    {
        if (RegistryKeyUtil.WriteToCurrentUserRegistryKey("SOFTWARE\\DorneRen\\KeyMee", "ShortcutCallType", (int)type,
                RegistryValueKind.DWord))
            NLogger.Info($"Declared next call caller type : {type}");
        else
            NLogger.Error("An error occured while declaring the next caller shortcut type");
    }
}
