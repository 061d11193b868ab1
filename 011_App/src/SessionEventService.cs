/*
 * Forwards Windows session events to the STM32 manager. Session locks arrive through
 * SystemEvents.SessionSwitch. Message 17 arrives through a hidden window, which is created on the
 * WPF dispatcher once startup has completed. An end-session report is chosen by checking, in
 * order, a flag bit in lParam, a registry value and a system metric. StopAsync unhooks everything
 * and sends a report if message 17 never arrived, so each shutdown path yields a report.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Interop;
using System.Windows.Threading;
using App.Menus;
using CommonLib.Helpers;
using CommonLib.Utils;
using Zaltaria.NLogger;
using Microsoft.Extensions.Hosting;
using Microsoft.Win32;
using STM32Communications.STM32.Interfaces;

internal sealed class SessionEventService : BackgroundService
{
    /// <summary>
    /// Stays null until CreateMessageWindow succeeds; StopAsync checks it before unhooking.
    /// </summary>
    private HwndSource? _hwndSource;
    private bool _isWindowCreated;
    /// <summary>
    /// Set by message 17 and cleared by message 22 with wParam 0, so StopAsync sends its fallback
    /// report only when no end-session query is still pending.
    /// </summary>
    private bool _endSessionQueried;

    private readonly ISTM32Manager _stm32Manager;

    /// <summary>
    /// The pending registry value is deleted at construction, so later reads only see a value
    /// written during this run.
    /// </summary>
    public SessionEventService(ISTM32Manager stm32Manager)
    {
        _stm32Manager = stm32Manager;
        SystemEvents.SessionSwitch += OnSessionSwitch;
        ClearPendingSystemEvent();
    }

    public override async Task StopAsync(CancellationToken stoppingToken)
    {
        NLogger.Info(StringLookup.Get(-611981827),
            StringLookup.Get(-611981602), 39);
        SystemEvents.SessionSwitch -= OnSessionSwitch;
        // When shutdown never produced message 17, this sends the report here so the manager still
        // gets an event.
        if (!_endSessionQueried)
        {
            NLogger.Warn(StringLookup.Get(-611981857),
                StringLookup.Get(-611981602), 47);
            ReportSystemEvent();
        }

        // Guards against a window that was never created or is already disposed.
        if ((object?)_hwndSource != null && !_hwndSource.IsDisposed)
        {
            _hwndSource.RemoveHook(WndProc);
            _hwndSource.Dispose();
        }

        await base.StopAsync(stoppingToken);
    }

    /// <summary>
    /// Waits for app startup and then for an idle dispatcher before creating the window. Failures
    /// are only logged, and the service keeps running.
    /// </summary>
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        NLogger.Info(StringLookup.Get(-611981569),
            StringLookup.Get(-611981602), 62);
        try
        {
            if (ControlCenterApp.StartupCompleted != null)
                await ControlCenterApp.StartupCompleted.Task;
            // The hook window must be created on the dispatcher thread, because that thread
            // receives its messages.
            if (DispatcherHelper.Dispatcher != null)
                await DispatcherHelper.Dispatcher.InvokeAsync(OnDispatcherReady,
                    DispatcherPriority.ApplicationIdle, stoppingToken);
            else
                NLogger.Debug(StringLookup.Get(-611981706),
                    StringLookup.Get(-611981602), 81);
        }
        catch (Exception ex)
        {
            NLogger.Error(StringLookup.Get(-611981785), ex,
                StringLookup.Get(-611981602), 86);
        }

        // An infinite delay keeps the service alive until the token is cancelled.
        await Task.Delay(-1, stoppingToken);
    }

    /// <summary>
    /// The _isWindowCreated flag keeps repeated calls from creating a second window. That flag is
    /// set only after the hook is attached.
    /// </summary>
    private void CreateMessageWindow()
    {
        if (_isWindowCreated)
            return;
        try
        {
            // A zero-size window placed far off-screen is never visible, but it still receives
            // window messages.
            var parameters = new HwndSourceParameters(string.Empty)
            {
                Width = 0,
                Height = 0,
                PositionX = -10000,
                PositionY = -10000,
                WindowStyle = 0,
                ExtendedWindowStyle = 134217856
            };
            _hwndSource = new HwndSource(parameters);
            _hwndSource.AddHook(WndProc);
            _isWindowCreated = true;
            NLogger.Debug(
                $"{StringLookup.Get(-611981950)}{_hwndSource.Handle.ToString(StringLookup.Get(-611981993))}{StringLookup.Get(-611982001)}",
                StringLookup.Get(-611981602), 116);
        }
        catch (Exception exception)
        {
            NLogger.Error(StringLookup.Get(-611982052), exception,
                StringLookup.Get(-611981602), 120);
        }
    }

    /// <summary>
    /// Only SessionLock triggers a send; all other switch reasons are ignored.
    /// </summary>
    private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
    {
        if (e.Reason == SessionSwitchReason.SessionLock)
        {
            _stm32Manager.SendLockSystemEventAsync();
            NLogger.Debug(StringLookup.Get(-611982089),
                StringLookup.Get(-611981602), 130);
        }
    }

    private nint WndProc(nint hwnd, int msg, nint wParam,
        nint lParam, ref bool handled)
    {
        // Returning 1 below marks this message as answered. Other messages return 0 and are left
        // unhandled.
        if (msg == 17)
        {
            _endSessionQueried = true;
            NLogger.Debug(StringLookup.Get(-611982118),
                StringLookup.Get(-611981602), 143);
            ReportSystemEvent(lParam);
            return new IntPtr(1);
        }

        if (msg == 22)
        {
            NLogger.Debug(
                $"{StringLookup.Get(-611982148)}{wParam.ToInt32()}",
                StringLookup.Get(-611981602), 149);
            // wParam 0 resets the flag, so a later stop is still reported.
            if (wParam.ToInt32() == 0)
            {
                NLogger.Info(StringLookup.Get(-611982188),
                    StringLookup.Get(-611981602), 154);
                _endSessionQueried = false;
            }
        }

        return IntPtr.Zero;
    }

    private void ReportSystemEvent()
    {
        NLogger.Debug(StringLookup.Get(-611982232),
            StringLookup.Get(-611981602), 169);
        ReportSystemEvent(IntPtr.Zero);
    }

    /// <summary>
    /// For example, lParam 0x80000001 has bit 31 (2147483648) set, so a logout is sent. lParam 0
    /// skips the flag check and uses the registry value instead.
    /// </summary>
    private void ReportSystemEvent(nint lParam)
    {
        try
        {
            if (lParam != IntPtr.Zero && ((uint)lParam.ToInt64() & 2147483648u) != 0u)
            {
                NLogger.Debug(StringLookup.Get(-611982288),
                    StringLookup.Get(-611981602), 183);
                _stm32Manager.SendLogoutSystemEventAsync();
            }
            else
            {
                var pendingEvent = ReadPendingSystemEvent();
                if (!pendingEvent.HasValue)
                {
                    // With no registry value, a nonzero metric 8192 sends a shutdown; otherwise an
                    // unknown event is sent.
                    if (!ShutdownMetricIsZero())
                    {
                        NLogger.Debug(StringLookup.Get(-611982306),
                            StringLookup.Get(-611981602), 195);
                        _stm32Manager.SendShutdownSystemEventAsync();
                    }
                    else
                    {
                        NLogger.Debug(StringLookup.Get(-611982358),
                            StringLookup.Get(-611981602), 200);
                        _stm32Manager.SendUnknownSystemEventAsync();
                    }

                    return;
                }

                // If the stored integer matches none of these cases, nothing is sent.
                switch ((SystemEventType)pendingEvent.Value)
                {
                    case SystemEventType.Shutdown:
                        NLogger.Debug(StringLookup.Get(-611982389),
                            StringLookup.Get(-611981602), 209);
                        _stm32Manager.SendShutdownSystemEventAsync();
                        break;
                    case SystemEventType.Restart:
                        NLogger.Debug(StringLookup.Get(-611982439),
                            StringLookup.Get(-611981602), 214);
                        _stm32Manager.SendRestartSystemEventAsync();
                        break;
                    case SystemEventType.Logout:
                        NLogger.Debug(StringLookup.Get(-611982476),
                            StringLookup.Get(-611981602), 219);
                        _stm32Manager.SendLogoutSystemEventAsync();
                        break;
                    case SystemEventType.Unknown:
                        NLogger.Debug(StringLookup.Get(-611982528),
                            StringLookup.Get(-611981602), 224);
                        _stm32Manager.SendUnknownSystemEventAsync();
                        break;
                }
            }
        }
        catch (Exception exception)
        {
            NLogger.Error(StringLookup.Get(-611982571), exception,
                StringLookup.Get(-611981602), 231);
        }
    }

    private static bool ShutdownMetricIsZero()
    {
        return WindowsApi.GetSystemMetrics(8192) == 0;
    }

    /// <summary>
    /// Returns null when the value is missing or is not stored as an integer.
    /// </summary>
    private static int? ReadPendingSystemEvent()
    {
        var value = RegistryKeyUtil.ReadCurrentUserRegistryValue(
            StringLookup.Get(-611982601),
            StringLookup.Get(-611982644));
        if (value is int)
        {
            var eventValue = (int)value;
            return eventValue;
        }

        NLogger.Debug(StringLookup.Get(-611982665),
            StringLookup.Get(-611981602), 248);
        return null;
    }

    private static void ClearPendingSystemEvent()
    {
        RegistryKeyUtil.DeleteCurrentUserRegistryValue(
            StringLookup.Get(-611982601),
            StringLookup.Get(-611982644));
    }

    /// <summary>
    /// Wrapped so it can be passed to Dispatcher.InvokeAsync as a callback with no arguments.
    /// </summary>
    private void OnDispatcherReady()
    {
        CreateMessageWindow();
    }
}
