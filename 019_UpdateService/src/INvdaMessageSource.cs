using CommonLib.Models.PipeMessages.Nvda;

/// <summary>
/// Reads the messages the NVDA updater sends while it runs.
/// </summary>
public interface INvdaMessageSource
{
    event EventHandler<NvdaMessage>? NvdaMessageReceived;

    Task ReadNvdaAsync(CancellationToken token = default);

    void Disconnect();
}
