/*
 * Disposable contract to play a path, either with a cancellation token or after a millisecond
 * delay, and to stop.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

public interface IBlobStorage : IDisposable
{
    Task PlayAsync(string path, CancellationToken cancellationToken);
    Task PlayAfterDelayAsync(string path, int delayMs);
    Task StopAsync();
}
