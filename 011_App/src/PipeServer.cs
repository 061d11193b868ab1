using System.IO.Pipes;
using System.Text;
using Zaltaria.NLogger;

/// <summary>
/// The link to the program that answers the panel's commands, over the local named pipe
/// "ControlCenter": a request is one line, the answer the next. With no peer connected, every
/// request answers with an empty text, and the panel shows its fallback.
/// </summary>
internal sealed class PipeServer : IRemoteFileStore
{
    private const string PipeName = "ControlCenter";
    private const int ConnectTimeoutMs = 1000;

    private NamedPipeClientStream? _pipe;
    private StreamReader? _reader;
    private StreamWriter? _writer;

    public async Task ConnectAsync()
    {
        var pipe = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
        try
        {
            await pipe.ConnectAsync(ConnectTimeoutMs);
            _pipe = pipe;
            _reader = new StreamReader(pipe, Encoding.UTF8);
            _writer = new StreamWriter(pipe, Encoding.UTF8) { AutoFlush = true };
        }
        catch (Exception ex)
        {
            NLogger.Warn($"No peer on the pipe {PipeName}: {ex.Message}");
            pipe.Dispose();
        }
    }

    /// <summary>
    /// Sends the word and waits up to timeoutMs for the answer; a timeout throws
    /// OperationCanceledException.
    /// </summary>
    public async Task<string> TranslateAsync(string word, int timeoutMs, CancellationToken cancellationToken = default)
    {
        if (_pipe is not { IsConnected: true })
        {
            return string.Empty;
        }
        using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        timeout.CancelAfter(timeoutMs);
        await _writer!.WriteLineAsync(word.AsMemory(), timeout.Token);
        return await _reader!.ReadLineAsync(timeout.Token) ?? string.Empty;
    }

    public void Dispose()
    {
        _reader?.Dispose();
        _writer?.Dispose();
        _pipe?.Dispose();
    }
}
