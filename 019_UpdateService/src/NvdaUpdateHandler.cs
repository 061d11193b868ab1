/*
 * Runs an NVDA updater executable for a pipe request and reports a numeric result to the update
 * listener. HandleAsync checks that the file exists, starts the process and then waits first for
 * the NVDA pipe read and then for the process exit, both under a five-minute linked timeout. Pipe
 * messages set a success flag that the exit handler turns into result 0 or -1. That flag and the
 * completion source are shared fields that each request resets.
 */
using CommonLib.Models.PipeMessages.Nvda;
using CommonLib.Services.Processes.Events;
using CommonLib.Services.Processes.Interfaces;
using Zaltaria.NLogger;

internal sealed class NvdaUpdateHandler : IAsyncMessageHandler<NvdaUpdateMessage>, IDisposable
{
    private readonly IUpdateListener _updateListener;
    private readonly INvdaMessageSource _nvdaMessageSource;
    private readonly IProcessService _processService;

    /// <summary>
    /// Completed by OnProcessExited, so HandleAsync returns only after the exit result has been
    /// sent.
    /// </summary>
    private TaskCompletionSource _processCompletionSource;
    /// <summary>
    /// Written by OnMessageReceived and read in OnProcessExited, so the last message before exit
    /// decides the result.
    /// </summary>
    private bool _requestSuccess;
    private bool _disposed;

    public NvdaUpdateHandler(IUpdateListener updateListener, INvdaMessageSource nvdaMessageSource, IProcessService processService)
    {
        _updateListener = updateListener;
        _nvdaMessageSource = nvdaMessageSource;
        _processService = processService;
        // Subscribed once for the object's lifetime, since the handler is registered as a
        // singleton, and removed only in Dispose.
        _nvdaMessageSource.NvdaMessageReceived += OnMessageReceived;
    }

    public async Task HandleAsync(NvdaUpdateMessage request, CancellationToken stoppingToken = default)
    {
        NLogger.Info($"Executing {nameof(NvdaUpdateMessage)}");

        // A missing file is reported as 1619 before the try block, so nothing is started and the
        // pipe is not disconnected.
        if (!File.Exists(request.NvdaUpdatePath))
        {
            NLogger.Warn($"File does not exist in location {request.NvdaUpdatePath}");
            _updateListener.SendResult(1619);
            return;
        }

        IProcessHandle process = null;
        try
        {
            // Reset before the process starts so state left from a previous request cannot decide
            // this one.
            _requestSuccess = false;
            _processCompletionSource = new TaskCompletionSource();

            List<string> args = ["-nvda-update", "-a", "<option>", "<log-option>\"" + request.GetLogPath() + "\""];
            NLogger.Debug($"Starting process {request.NvdaUpdatePath} with args {string.Join(" ", args)}");

            process = _processService.StartProcess(request.NvdaUpdatePath, args);
            process.Exited += OnProcessExited;

            // Linked so that either service shutdown or the five-minute timeout cancels both waits
            // below.
            using var cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(stoppingToken);

            // 5 minutes should be more than enough in most cases
            cancellationTokenSource.CancelAfter(TimeSpan.FromMinutes(5));

            NLogger.Info($"Waiting for pipe...");
            await _nvdaMessageSource.ReadNvdaAsync(cancellationTokenSource.Token);

            NLogger.Info($"Waiting for process to exit...");
            // On the normal path the result is sent by OnProcessExited, not here.
            await _processCompletionSource.Task.WaitAsync(cancellationTokenSource.Token);
        }
        catch (OperationCanceledException) when (!stoppingToken.IsCancellationRequested)
        {
            // The filter sends only timeouts here; a shutdown cancellation falls through to the
            // general catch and reports -1.
            NLogger.Error("Operation cancelled due to pipe timeout", null);
            _updateListener.SendResult(-4);
        }
        catch (Exception ex)
        {
            NLogger.Error("Exception thrown within NVDA Process. ", ex);
            _updateListener.SendResult(-1);
        }
        finally
        {
            if (process != null)
            {
                // Unsubscribing stops a later exit from sending a second result after a timeout or
                // error result.
                process.Exited -= OnProcessExited;
                process.Dispose();
            }

            // Runs on every path past the file check.
            _nvdaMessageSource.Disconnect();
        }
    }

    private void OnProcessExited(object sender, ProcessExitedEventArgs e)
    {
        NLogger.Info($"The NVDA update process exited with code {e.ExitCode}");

        // For example, a UPDATE_FINALISED message with NONE and then an exit gives 0, but any
        // later message of another kind first resets the flag, giving -1.
        int result = _requestSuccess ? 0 : -1;
        _updateListener.SendResult(result);

        // TrySetResult does not throw if the source was already completed.
        _processCompletionSource?.TrySetResult();
    }

    private void OnMessageReceived(object sender, NvdaMessage e)
    {
        NLogger.Info($"MessageType: {e.MessageType}, message: {e.Message}, error code: {e.ErrorCode}");

        _requestSuccess = e.MessageType == NvdaMessageType.UPDATE_FINALISED && e.ErrorCode == NvdaErrors.NONE;
    }


    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        if (_disposed) return;

        if (disposing)
        {
            _nvdaMessageSource.NvdaMessageReceived -= OnMessageReceived;
        }

        _disposed = true;
    }
}
