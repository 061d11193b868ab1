using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using CommonLib.Models.Updates.Payload;
using CommonLib.Services.Interfaces;
using CommonLib.Services.Processes.Interfaces;
using Zaltaria.NLogger;
using UpdateLib.Resources;

/// <summary>
/// UDP-based update monitor. Sends JSON payloads to the local monitoring application over UDP port 50505.
/// </summary>
internal sealed class UpdateMonitorController : IUpdateMonitor
{
    private const int MonitorPort = 50505;
    private const int PollIntervalMs = 300;
    private const int WindowWaitTimeoutMs = 20000;

    private readonly IProcessService _processService;
    private readonly IDialogService _dialogService;
    private IProcessHandle? _processHandle;
    private UdpClient? _udpClient;

    /// <summary>
    /// Loopback keeps the datagrams on the local machine.
    /// </summary>
    private static readonly IPAddress LocalAddress = IPAddress.Loopback;

    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateMonitorController"/> class.
    /// </summary>
    /// <param name="processService">Process service used to start the monitoring application.</param>
    /// <param name="dialogService">Dialog service used to report monitor failures.</param>
    public UpdateMonitorController(IProcessService processService, IDialogService dialogService)
    {
        _processService = processService;
        _dialogService = dialogService;
    }

    /// <summary>
    /// Starts the monitoring application if it is not running, opens the UDP channel and waits for its window to become visible.
    /// </summary>
    public async Task SendAsync()
    {
        // UDP Connect only fixes the destination, so it works before the monitor is listening.
        ConnectClient();

        if (Process.GetProcessesByName(StringLookup.Get(-611980613)).Length == 0)
        {
            try
            {
                NLogger.Debug(StringLookup.Get(-611980625), StringLookup.Get(-611980703));
                _processHandle = _processService.StartProcess(StringLookup.Get(-611980814));
            }
            catch (Exception ex)
            {
                NLogger.Error(StringLookup.Get(-611980865), ex, StringLookup.Get(-611980703));
                ShowMonitorFailure();
                // Skips the window wait because no monitor was started.
                return;
            }
        }

        var elapsed = 0;
        var windowVisible = false;
        // Elapsed counts only the delays, not the time spent querying processes. With 20000 and
        // 300 this gives 67 checks and about 20.1 s of delay before giving up.
        while (elapsed < WindowWaitTimeoutMs)
        {
            var hasWindow = false;
            var processes = Process.GetProcessesByName(StringLookup.Get(-611980613));
            if (processes.Length != 0)
                hasWindow = processes[0].MainWindowHandle != IntPtr.Zero;

            if (hasWindow)
            {
                windowVisible = true;
                break;
            }

            await Task.Delay(PollIntervalMs);
            elapsed += PollIntervalMs;
        }

        if (!windowVisible)
        {
            NLogger.Error($"{StringLookup.Get(-611980918)}{StringLookup.Get(-611980613)}{StringLookup.Get(-611980941)}{WindowWaitTimeoutMs}{StringLookup.Get(-611980957)}", null, StringLookup.Get(-611980703));
            ShowMonitorFailure();
        }
    }

    /// <inheritdoc />
    public void Handle(UpdateMonitorPayload payload)
    {
        // Not awaited, so this returns before the datagram is sent. Any send failure is logged as
        // a warning inside HandleAsync and never reaches the caller.
        HandleAsync(payload);
    }

    /// <summary>
    /// Sends a state update payload to the running monitoring application via UDP.
    /// </summary>
    public async Task HandleAsync(UpdateMonitorPayload payload)
    {
        try
        {
            // Without a connected client the payload is dropped and nothing is logged.
            if (_udpClient is null)
                return;

            var json = JsonSerializer.Serialize(payload);
            var bytes = Encoding.UTF8.GetBytes(json);
            await _udpClient.SendAsync(bytes, bytes.Length);
            NLogger.Debug(StringLookup.Get(-611980963) + json, StringLookup.Get(-611980703));
        }
        catch (Exception ex)
        {
            NLogger.Warn(StringLookup.Get(-611980988) + ex.Message, StringLookup.Get(-611980703));
        }
    }

    /// <inheritdoc />
    public async Task StartMonitorAsync()
    {
        try
        {
            ConnectClient();
            await HandleAsync(new UpdateMonitorPayload
            {
                DownloadMessage = strings.UpdateCompleted,
                State = CommonLib.Models.Updates.Enums.UpdateMonitorState.Processing
            });
        }
        catch (Exception ex)
        {
            NLogger.Error(StringLookup.Get(-611981071), ex, StringLookup.Get(-611980703));
        }
        finally
        {
            // The client is closed after every call, so the next call to ConnectClient creates a
            // new socket.
            CloseClient();
        }
    }

    /// <inheritdoc />
    public async Task SetPausedAsync(bool closeOnly)
    {
        try
        {
            ConnectClient();

            if (closeOnly)
            {
                // Sends the close request and waits for exit at the same time. If this instance
                // did not start the monitor, the handle is null and only the close message is
                // sent.
                await Task.WhenAll(
                        HandleAsync(new UpdateMonitorPayload { CloseMonitoringApp = true }),
                        _processHandle?.WaitForExitAsync() ?? Task.CompletedTask
                    );
            }

            // The handle is released whether or not closeOnly asked for shutdown.
            _processHandle?.Dispose();
            _processHandle = null;
        }
        catch (Exception ex)
        {
            NLogger.Error(StringLookup.Get(-611981031), ex, StringLookup.Get(-611980703));
        }
        finally
        {
            CloseClient();
        }
    }

    /// <summary>
    /// Connects the UDP client to the local monitor port.
    /// </summary>
    private void ConnectClient()
    {
        // Reuses an existing client instead of opening a second socket.
        if (_udpClient != null)
        {
            NLogger.Debug(StringLookup.Get(-611981134), StringLookup.Get(-611980703));
            return;
        }

        _udpClient = new UdpClient();
        _udpClient.Connect(LocalAddress, MonitorPort);
        NLogger.Debug(StringLookup.Get(-611981178), StringLookup.Get(-611980703));
    }

    /// <summary>
    /// Closes and disposes the UDP client.
    /// </summary>
    private void CloseClient()
    {
        if (_udpClient == null)
        {
            NLogger.Debug(StringLookup.Get(-611981228), StringLookup.Get(-611980703));
            return;
        }

        _udpClient.Dispose();
        _udpClient = null;
        NLogger.Debug(StringLookup.Get(-611981286), StringLookup.Get(-611980703));
    }

    /// <summary>
    /// Shows a failure message when the monitoring application cannot be launched or monitored.
    /// </summary>
    private void ShowMonitorFailure()
    {
        _dialogService.ShowGenericMessageBox(strings.UpdateMonitorFailure);
    }
}
