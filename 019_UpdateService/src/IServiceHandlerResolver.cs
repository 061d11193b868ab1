/// <summary>
/// Finds the handler registered for a kind of update request.
/// </summary>
public interface IServiceHandlerResolver
{
    IAsyncMessageHandler<TMessage> GetHandler<TMessage>() where TMessage : class;
}
