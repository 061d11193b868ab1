/*
 * Disposable contract to connect and to translate a word under a millisecond timeout, with an
 * optional cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

public interface IRemoteFileStore : IDisposable
{
    Task ConnectAsync();
    Task<string> TranslateAsync(string word, int timeoutMs, CancellationToken cancellationToken = default);
}
