/*
 * Lets a second launch of the app hand a file path to an instance that is already running, over a
 * local named pipe, and opens that file in the running instance. StartListening starts a
 * background loop that accepts one pipe client at a time, reads its whole message as UTF-8 text,
 * trims it and passes it on the UI dispatcher to OpenAsync. OpenAsync loads the document through
 * the repository and navigates the reader zone to the braille editor, or logs a warning when
 * nothing was loaded. SendToRunningInstance is the client side and writes one line to the same
 * pipe name. StopListening cancels the loop and disposes the current server stream.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using App.Shell;
using CommonLib.Helpers;
using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;
using KeyBRF.Cirrus.Constants;

internal sealed class ExistingInstanceManager : IStorageService
{
    private NamedPipeServerStream? _namedPipeServerStream;
    private CancellationTokenSource? _cancelSource;
    private readonly INavigationService _navigationService;
    private readonly IBrailleDocumentRepository2 _brailleFileReaderWriter;

    public ExistingInstanceManager(INavigationService navigationService, IBrailleDocumentRepository2 brailleFileReaderWriter)
    {
        _navigationService = navigationService;
        _brailleFileReaderWriter = brailleFileReaderWriter;
    }

    public void StartListening()
    {
        NLogger.Info(Info.OnExistingInstanceManagerStart, Info.ExistingInstanceManager, 27);
        // The token source must exist before the loop starts, because MonitorPipeAsync reads it
        // with the null-forgiving operator.
        _cancelSource = new CancellationTokenSource();
        // The loop runs on the thread pool and its task is not awaited, so StartListening returns
        // at once.
        _ = Task.Run(MonitorPipeAsync);
    }

    /// <summary>Send the args to the existing instance.</summary>
    public void SendToRunningInstance(string fullPath)
    {
        NLogger.Info(Info.OnSendToExisting + fullPath, Info.ExistingInstanceManager, 60);
        try
        {
            // "." names the local machine, and the client only writes, matching the server's In
            // direction.
            using var pipeClient = new NamedPipeClientStream(".", ApplicationPipeName.Format, PipeDirection.Out);
            // Waits up to 1000 ms for a listening instance; if none answers, the exception is
            // caught below and only logged.
            pipeClient.Connect(1000);
            NLogger.Debug(Info.PipeConnected, Info.ExistingInstanceManager, 67);
            using StreamWriter writer = new StreamWriter(pipeClient, Encoding.UTF8)
            {
                AutoFlush = true
            };
            // The path goes out at once. Disposing the writer and client at the end of the block
            // closes the pipe, which lets the server's read-to-end finish.
            writer.WriteLine(fullPath);
        }
        catch (Exception ex)
        {
            NLogger.Error(Error.PipeSendFailed, ex, Info.ExistingInstanceManager, 75);
        }
    }

    public void StopListening()
    {
        NLogger.Info(Info.StopMonitoring, Info.ExistingInstanceManager, 81);
        // Cancelling ends the pending connection wait. The null-conditional calls do nothing if
        // StartListening was never called.
        _cancelSource?.Cancel();
        _cancelSource?.Dispose();
        _namedPipeServerStream?.Dispose();
    }

    public async Task OpenAsync(string fullPath)
    {
        NLogger.Info(Info.ProcessNavigation + fullPath, Info.ExistingInstanceManager, 89);
        // A null result means the path could not be loaded, and then no navigation happens.
        BrailleReaderLib.Models.BrailleDocument? brailleDocument = await _brailleFileReaderWriter.OpenAsync(fullPath);
        if (brailleDocument != null)
        {
            NLogger.Debug(Debug.OpenFile + fullPath, Info.ExistingInstanceManager, 94);
            _navigationService.NavigateTo(typeof(BrailleEditorViewModel),
                    new CommonLib.Models.NavigationParameters { { NavigationParameterKey.KeyBrailleDocument.Format, brailleDocument } },
                    null,
                    CommonLib.Models.NavigationType.OpenFileFromExistingInstance, CommonLib.Models.Navigations.Regions.RegionType.ReaderZone);
        }
        else
        {
            NLogger.Warn(Warn.OpenFileFailed + fullPath, Info.ExistingInstanceManager, 102);
        }
    }

    /// <summary>
    /// Only one server stream exists at a time, and a new one is created for each client. StopListening
    /// cancels the token, which ends the wait for a connection.
    /// </summary>
    private async Task MonitorPipeAsync()
    {
        while (!_cancelSource!.Token.IsCancellationRequested)
        {
            // Each message needs a new server stream, because the previous one is disposed at the
            // end of the loop body.
            _namedPipeServerStream = new NamedPipeServerStream(ApplicationPipeName.Format, PipeDirection.In);
            NLogger.Debug(Debug.WaitForConnectAsync, Info.ExistingInstanceManager, 37);
            await _namedPipeServerStream.WaitForConnectionAsync(_cancelSource!.Token);
            NLogger.Debug(Debug.ClientConnected, Info.ExistingInstanceManager, 40);
            using StreamReader reader = new StreamReader(_namedPipeServerStream, Encoding.UTF8);
            // Reads until the client closes its end, so the whole message is taken, not just its
            // first line.
            string file = await reader.ReadToEndAsync();
            // Trimming removes the line break that WriteLine adds in SendToRunningInstance.
            file = file.Trim();
            // OpenAsync navigates the UI, so it is run through the dispatcher rather than on this
            // pool thread.
            await CommonLib.Helpers.DispatcherHelper.Dispatcher.InvokeAsync(() => OpenAsync(file));
            NLogger.Debug(Debug.ClientDisconnected, Info.ExistingInstanceManager, 51);
            _namedPipeServerStream.Disconnect();
            _namedPipeServerStream.Dispose();
        }
    }
}
