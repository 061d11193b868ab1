using CommonLib.Models.PipeMessages;

/// <summary>
/// Listens for update requests and answers each one with a result code.
/// </summary>
public interface IUpdateListener
{
    event EventHandler<IncomingUpdateMessage>? IncomingUpdate;

    void Start(CancellationToken cancellationToken);

    void Stop();

    void SendResult(int result);
}
