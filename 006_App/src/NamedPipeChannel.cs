/*
 * Runs two named-pipe servers on background tasks. The status listener accepts connections forever
 * and raises StatusChanged with each received message. The file listener reads a path from each
 * client and hands it to the view model's ReplaceWithFile on the dispatcher thread until its token
 * is cancelled. SendFileToRunningInstance is the client side, and it connects using the same
 * resource key as the file listener's pipe name. StartFileListener must run before
 * StopFileListener has anything to cancel.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using App.GraphSettings;
using Zaltaria.NLogger;

internal sealed class NamedPipeChannel : IGraphPanel
{
    private CancellationTokenSource _cancelTokenSource;
    private readonly MathMenuViewModel _mMathMenuViewModel;
    private Action<string> _statusChanged;

    public NamedPipeChannel(MathMenuViewModel pMathMenuViewModel)
    {
        _mMathMenuViewModel = pMathMenuViewModel;
    }

    public event Action<string> StatusChanged
    {
        add
        {
            // This is a lock-free add. It reads the delegate, combines it, and swaps it in with
            // CompareExchange. It retries if another thread changed the field in between, so no
            // concurrent subscription is lost.
            var original = _statusChanged;
            Action<string> assumed;

            do
            {
                assumed = original;
                Action<string> newEventHandlers = (Action<string>)Delegate.Combine(assumed, value);
                original = System.Threading.Interlocked.CompareExchange(ref _statusChanged, newEventHandlers, assumed);
            } while (original != assumed);
        }
        remove
        {
            var original = _statusChanged;
            Action<string> assumed;

            do
            {
                assumed = original;
                // Removal uses the same compare-and-retry loop as add.
                Action<string> newEventHandlers = (Action<string>)Delegate.Remove(assumed, value);
                original = System.Threading.Interlocked.CompareExchange(ref _statusChanged, newEventHandlers, assumed);
            } while (original != assumed);
        }
    }

    public void StartStatusListener()
    {
        Task.Run(RunPipeServerLoop);
    }

    public void StartFileListener()
    {
        // Each call creates a new token source; StopFileListener cancels and disposes it.
        _cancelTokenSource = new CancellationTokenSource();
        Task.Run(StartPipeServerAsync);
    }

    public void SendFileToRunningInstance(string pPath)
    {
        try
        {
            using (NamedPipeClientStream client = new NamedPipeClientStream(ResourceStrings.GetString(-1188424359), ResourceStrings.GetString(-1188423328), PipeDirection.Out))
            {
                // Waits up to 1000 ms for a listening server, and throws a TimeoutException if
                // none appears. That exception is caught and logged below.
                client.Connect(1000);

                using (StreamWriter StreamWriter = new StreamWriter(client))
                {
                    StreamWriter.AutoFlush = true;
                    // Disposing the writer and the client afterwards closes the pipe, which lets
                    // the server's ReadToEnd return.
                    StreamWriter.Write(pPath);
                }
            }
        }
        catch (Exception ex)
        {
            NLogger.Error(ResourceStrings.GetString(-1188423302), ex, ResourceStrings.GetString(-1188423378), 80);
        }
    }

    public void StopFileListener()
    {
        if (_cancelTokenSource != null)
        {
            _cancelTokenSource?.Cancel();
            _cancelTokenSource?.Dispose();
            _cancelTokenSource = null;
        }
    }

    private void RunPipeServerLoop()
    {
        while (true)
        {
            // Each iteration creates a fresh server instance that serves one client and is
            // disposed before the next WaitForConnection.
            using (var Server = new NamedPipeServerStream(ResourceStrings.GetString(-1188428146), PipeDirection.In))
            {
                Server.WaitForConnection();

                using (var reader = new StreamReader(Server))
                {
                    // ReadToEnd blocks until the client closes its end, so one connection carries
                    // exactly one message.
                    var message = reader.ReadToEnd();

                    NLogger.Debug(ResourceStrings.GetString(-1188428122) + message, ResourceStrings.GetString(-1188423378), 33);

                    if (message == null)
                    {
                        break;
                    }
                    else
                    {
                        // With no subscribers, the message is logged but not delivered.
                        _statusChanged?.Invoke(message);
                    }
                }
            }
        }
    }

    private async Task StartPipeServerAsync()
    {
        // The token is only checked between connections. A cancel that arrives while waiting is
        // observed through the token passed to WaitForConnectionAsync.
        while (_cancelTokenSource.Token.IsCancellationRequested == false)
        {
            using (var Server =
                new NamedPipeServerStream(ResourceStrings.GetString(-1188423328), PipeDirection.In))
            {
                await Server.WaitForConnectionAsync(_cancelTokenSource.Token);
                string message;
                using (var reader = new StreamReader(Server))
                {
                    // Trim strips surrounding whitespace and newlines from the received path.
                    message = reader.ReadToEnd().Trim();
                    // Invoke runs synchronously on the dispatcher thread, so the view model has
                    // handled the path before the pipe is disposed.
                    CommonLib.Helpers.DispatcherHelper.Dispatcher.Invoke(() => { _mMathMenuViewModel.ReplaceWithFile(message); });
                }
            }
        }
    }
}
