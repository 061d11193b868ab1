/*
 * Hosts a single-instance named pipe in a blocking loop. It reads newline-delimited JSON from one
 * client at a time and raises IncomingUpdate for each message it can parse. SendResult writes an
 * integer reply as a text line on the same pipe. Start holds the calling thread until its linked
 * token is cancelled, normally by Stop. The pipe is recreated after each disconnect or error.
 * _pipe is shared by Start, Stop and SendResult, so a handler that calls SendResult during
 * IncomingUpdate replies to the client that sent the message.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Principal;
using CommonLib.Helpers;
using CommonLib.Models.PipeMessages;
using CommonLib.Models.PipeMessages.Msi;
using Zaltaria.NLogger;

namespace UpdateService;

[SupportedOSPlatform("windows")]
internal sealed class PipeServer : IUpdateListener
{
    private NamedPipeServerStream? _pipe;
    /// <summary>
    /// Linked to the caller's token, so either that token or Stop ends the loop.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;
    public event EventHandler<IncomingUpdateMessage>? IncomingUpdate;

    public void Start(CancellationToken cancellationToken)
    {
        _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        var token = _cancellationTokenSource.Token;

        var pipeSecurity = new PipeSecurity();
        // The world SID gets read and write access, so clients running under other accounts can
        // connect.
        var accessRule = new PipeAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null),
            PipeAccessRights.ReadWrite, AccessControlType.Allow);
        pipeSecurity.AddAccessRule(accessRule);

        // The token is checked only at the top of each pass; WaitForConnection and ReadLine take
        // no token.
        while (!token.IsCancellationRequested)
        {
            try
            {
                NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905612149));

                // The previous instance is disposed, and a short pause follows, before a new one
                // with the same name is created. With a limit of one instance, the old one must be
                // gone first.
                ResetPipe();

                _pipe = NamedPipeServerStreamAcl.Create(
                    StringTable.dje_zG3ZYTM5X_ejd(1905612243),
                    PipeDirection.InOut,
                    1,
                    PipeTransmissionMode.Byte,
                    PipeOptions.Asynchronous,
                    inBufferSize: 4096,
                    outBufferSize: 4096,
                    pipeSecurity: pipeSecurity
                );

                NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905611814));

                _pipe.WaitForConnection();

                NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905611778));

                using var reader = new StreamReader(_pipe!);
                while (_pipe.IsConnected)
                {
                    NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905611872));

                    var messageText = reader.ReadLine();
                    // A null from a closed client, or an empty line, is skipped; the loop then
                    // ends once IsConnected turns false.
                    if (string.IsNullOrEmpty(messageText))
                    {
                        NLogger.Warn(StringTable.dje_zG3ZYTM5X_ejd(1905611967));
                        continue;
                    }

                    try
                    {
                        IncomingUpdateMessage? incoming = null;

                        // A text that parses as a valid MsiMessage is wrapped with a type tag and
                        // the original text. Otherwise the same text is parsed as an
                        // IncomingUpdateMessage envelope. If neither is valid, the exception below
                        // sends -3 and reading continues.
                        var msiMessage = JsonHelper.SafeDeserialize<MsiMessage>(messageText, MsiJsonContext.Default.MsiMessage);
                        NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905611907));

                        if (msiMessage != null && msiMessage.IsValid())
                        {
                            incoming = new IncomingUpdateMessage
                                { Type = StringTable.dje_zG3ZYTM5X_ejd(1905611998), SerializedMessage = messageText };
                        }

                        NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905611981));

                        if (incoming == null)
                            incoming = JsonHelper.SafeDeserialize<IncomingUpdateMessage>(messageText,
                                IncomingUpdateMessageJsonContext.GetDefault().GetIncomingUpdateMessageTypeInfo());

                        if (incoming == null || !incoming.IsValid())
                            throw new InvalidOperationException(StringTable.dje_zG3ZYTM5X_ejd(1905612571) + messageText);

                        NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905612627) + incoming.Type);

                        // Handlers run on this thread, so no further line is read until they
                        // return.
                        IncomingUpdate?.Invoke(this, incoming);
                    }
                    catch (Exception e)
                    {
                        NLogger.Error(StringTable.dje_zG3ZYTM5X_ejd(1905612733), e);
                        SendResult(-3);
                    }
                }
            }
            catch (IOException)
            {
                // An IOException, such as a client breaking the pipe, leads straight back to
                // recreating the pipe. Other errors wait five seconds before the next pass.
                NLogger.Warn(StringTable.dje_zG3ZYTM5X_ejd(1905612685));
            }
            catch (Exception e)
            {
                NLogger.Error(StringTable.dje_zG3ZYTM5X_ejd(1905612762), e);
                Thread.Sleep(5000);
            }
        }

        NLogger.Debug(StringTable.dje_zG3ZYTM5X_ejd(1905612348));
    }

    private void ResetPipe()
    {
        _pipe?.Dispose();
        _pipe = null;
        Thread.Sleep(200);
    }

    /// <summary>
    ///     Close the pipe
    /// </summary>
    public void Stop()
    {
        // Both fields are null-checked, so calling this before Start only logs. A connected client
        // is disconnected before the pipe is disposed.
        NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905612305));
        if (_cancellationTokenSource != null)
        {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
            _cancellationTokenSource = null;
        }

        if (_pipe?.IsConnected ?? false)
        {
            _pipe.Disconnect();
        }

        _pipe?.Dispose();
    }

    /// <summary>
    ///     Respond to the pipe
    /// </summary>
    public void SendResult(int result)
    {
        // With no pipe yet created, the reply is dropped and only logged. The result is written as
        // decimal text plus a newline, and AutoFlush sends it at once. Write failures are logged
        // and not rethrown.
        if (_pipe == null)
        {
            NLogger.Error(StringTable.dje_zG3ZYTM5X_ejd(1905612414));
            return;
        }

        try
        {
            NLogger.Info($"{StringTable.dje_zG3ZYTM5X_ejd(1905612471)}{result}{StringTable.dje_zG3ZYTM5X_ejd(1905612462)}");
            using var writer = new StreamWriter(_pipe) { AutoFlush = true };
            writer.WriteLine(result);
        }
        catch (Exception e)
        {
            NLogger.Error(StringTable.dje_zG3ZYTM5X_ejd(1905612440), e);
        }
    }
}
