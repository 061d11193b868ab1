/*
 * Looks up the async handler for a given message type in the dependency injection container.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

internal sealed class ServiceHandlerResolver(IServiceProvider services) : IServiceHandlerResolver
{
    /// <summary>
    /// GetRequiredService throws InvalidOperationException when no handler is registered for
    /// TMessage.
    /// </summary>
    public IAsyncMessageHandler<TMessage> GetHandler<TMessage>() where TMessage : class => services.GetRequiredService<IAsyncMessageHandler<TMessage>>();
}
