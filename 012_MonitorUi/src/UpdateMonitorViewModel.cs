/*
 * Listens for UDP datagrams carrying JSON update status and mirrors them in the progress dialog.
 * ReceiveLoopAsync decodes each datagram as UTF-8 JSON and skips any that fail to parse. It brings
 * the main window forward and maps the state to a determinate or indeterminate progress bar. A
 * close flag raises closeRequested and ends the loop. The Downloaded state hands the payload to
 * PrepareInstallation.
 */
using CommonLib.Helpers;
using CommonLib.Models.Updates.Enums;
using CommonLib.Models.Updates.Payload;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

public sealed partial class UpdateMonitorViewModel : ProgressDialogViewModel
{
    private UdpClient? udpClient;

    private CancellationTokenSource? cancellationTokenSource;
    private EventHandler? closeRequested;

    public UpdateMonitorViewModel(IDialogService dialogService, INavigationService navigationService)
        : base(dialogService, navigationService)
    {
    }

    /// <summary>
    /// Needs udpClient to be set before it runs. The loop ends on cancellation, on a close payload,
    /// or on the first unexpected exception.
    /// </summary>
    private async Task ReceiveLoopAsync(CancellationToken cancellationToken)
    {
        if (udpClient == null)
        {
            return;
        }
        try
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // With a cancelled token this throws OperationCanceledException, which is caught
                // silently below.
                UdpReceiveResult result = await udpClient.ReceiveAsync(cancellationToken);
                string json = Encoding.UTF8.GetString(result.Buffer);
                UpdateMonitorPayload? payload = JsonHelper.SafeDeserialize<UpdateMonitorPayload>(json);
                if (payload == null)
                {
                    NLogger.Warn("Parsed payload was null.");
                    continue;
                }
                NLogger.Debug("Received payload: " + json);
                // Returning here means no later payloads are processed after a close request.
                if (payload.CloseMonitoringApp)
                {
                    NLogger.Info("Closing app.");
                    closeRequested?.Invoke(this, EventArgs.Empty);
                    return;
                }
                // Comparing with false skips a null MainWindow, because null compared with false
                // is not equal.
                if (Application.Current.MainWindow?.IsActive == false)
                {
                    NLogger.Info("Bringing window to front.");
                    Application.Current.MainWindow?.Activate();
                    await Task.Delay(50, cancellationToken);
                }
                ProgressMessage = payload.DownloadMessage;
                ProgressBarText = payload.DownloadProgressText;
                UpdateMonitorState state = payload.State;
                // For example, Downloading or Installing shows a bar with DownloadProgressValue,
                // while any other state shows an indeterminate bar.
                bool withProgressValue = state == UpdateMonitorState.Downloading || state == UpdateMonitorState.Installing;
                if (withProgressValue)
                {
                    WithProgressBar = true;
                    ProgressBarValue = payload.DownloadProgressValue;
                }
                else
                {
                    WithInfiniteProgressBar = true;
                }
                // Downloaded is not in the determinate set, so the bar is indeterminate when
                // PrepareInstallation runs.
                if (payload.State == UpdateMonitorState.Downloaded)
                {
                    NLogger.Info("Installation is ready, preparing to close all apps.");
                    PrepareInstallation(payload);
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            // Logs the error and leaves the loop, so nothing more is received.
            NLogger.Error("Unable to process UDP payload.", ex);
        }
    }
}
