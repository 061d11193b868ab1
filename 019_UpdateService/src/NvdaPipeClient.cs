/*
 * Connects as a client to a named pipe, reads newline-delimited JSON NvdaMessage objects and
 * raises NvdaMessageReceived for each one that parses. ReadNvdaAsync disposes any earlier
 * connection, waits for the server, then starts ReadLoopAsync without awaiting it, so it returns
 * once connected while reading continues in the background. The pipe and reader fields are shared
 * by both methods and Disconnect, and clearing them ends the loop at its next check.
 */
using CommonLib.Models.PipeMessages.Nvda;
using Zaltaria.NLogger;
using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Versioning;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

[SupportedOSPlatform("windows")]
internal sealed class NvdaPipeClient : INvdaMessageSource
{
    private NamedPipeClientStream? _pipeClient;
    private StreamReader? _reader;

    public NvdaPipeClient()
    {
    }

    public event EventHandler<NvdaMessage>? NvdaMessageReceived;

    public async Task ReadNvdaAsync(CancellationToken token = default)
    {
        try
        {
            // Drops any previous pipe and reader so that a repeated call starts from a fresh
            // connection.
            Disconnect();
            _pipeClient = new NamedPipeClientStream(StringTable.Get(1905608788), StringTable.Get(1905608796), PipeDirection.In);
            NLogger.Info(StringTable.Get(1905608894));
            await _pipeClient.ConnectAsync(token);
            NLogger.Debug(StringTable.Get(1905609594));
            _reader = new StreamReader(_pipeClient);
            NLogger.Info(StringTable.Get(1905609642));
            // The discard lets this method return as soon as the pipe is connected, while the loop
            // keeps reading with the same token.
            _ = ReadLoopAsync(token);
        }
        catch (Exception ex)
        {
            NLogger.Error(StringTable.Get(1905609702), ex);
            Disconnect();
            // The pipe and reader are disposed first, then the caller still receives the connect
            // failure, including cancellation through the token.
            throw;
        }
    }

    public void Disconnect()
    {
        _reader?.Dispose();
        _reader = null;
        _pipeClient?.Dispose();
        _pipeClient = null;
    }

    /// <summary>
    /// Reads one newline-delimited JSON message per pass and stops once the pipe disconnects or
    /// Disconnect clears the reader.
    /// </summary>
    private async Task ReadLoopAsync(CancellationToken token)
    {
        do
        {
            if (_reader is null)
            {
                NLogger.Warn(StringTable.Get(1905609277));
                return;
            }

            NLogger.Debug(StringTable.Get(1905609324));
            string? line = await _reader.ReadLineAsync(token);
            // ReadLineAsync gives null at end of stream; that case and an empty line are only
            // logged, and the loop condition then decides whether to read again.
            if (string.IsNullOrEmpty(line))
            {
                NLogger.Warn(StringTable.Get(1905609382));
            }
            else
            {
                NvdaMessage? message = JsonSerializer.Deserialize<NvdaMessage>(line, JsonOptionsProvider.Default().GetOptions());
                if (message is null)
                {
                    NLogger.Warn(StringTable.Get(1905609468) + line);
                }
                else
                {
                    NLogger.Debug(StringTable.Get(1905612090) + line);
                    NvdaMessageReceived?.Invoke(this, message);
                }
            }
        }
        while (_pipeClient?.IsConnected == true && _reader is not null);
    }
}
