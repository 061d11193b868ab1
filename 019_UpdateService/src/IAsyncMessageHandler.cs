/// <summary>
/// Carries out one kind of update request.
/// </summary>
public interface IAsyncMessageHandler<TMessage>
{
    Task HandleAsync(TMessage message, CancellationToken cancellationToken = default);
}
