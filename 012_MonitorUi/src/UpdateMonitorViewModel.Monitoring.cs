using CommonLib.Models.Updates.Payload;
using Zaltaria.NLogger;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public sealed partial class UpdateMonitorViewModel
{
    /// <summary>
    /// The port the control center's UpdateMonitorController sends its payloads to, on this machine.
    /// </summary>
    public const int MonitorPort = 50505;

    /// <summary>
    /// Listens on the loopback port and runs the receive loop until StopMonitoring.
    /// </summary>
    public void StartMonitoring()
    {
        udpClient = new UdpClient(new IPEndPoint(IPAddress.Loopback, MonitorPort));
        cancellationTokenSource = new CancellationTokenSource();
        NLogger.Info($"Monitoring update payloads on port {MonitorPort}.");
        _ = ReceiveLoopAsync(cancellationTokenSource.Token);
    }

    public void StopMonitoring()
    {
        cancellationTokenSource?.Cancel();
        udpClient?.Dispose();
        udpClient = null;
        cancellationTokenSource?.Dispose();
        cancellationTokenSource = null;
    }

    /// <summary>
    /// The handler runs when a payload asks the monitor to close.
    /// </summary>
    public void RegisterCloseHandler(EventHandler handler)
    {
        closeRequested += handler;
    }

    /// <summary>
    /// Once the download is complete the installation starts and can no longer be cancelled. The
    /// receive loop has already shown the payload's message and the endless bar.
    /// </summary>
    private void PrepareInstallation(UpdateMonitorPayload payload)
    {
        IsCancellable = false;
        ShowProgressBarText = false;
    }
}
