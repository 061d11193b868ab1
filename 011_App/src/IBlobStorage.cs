using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Extends IDisposable, so whoever holds an instance must dispose it.
/// </summary>
public interface IBlobStorage : IDisposable
{
    Task UploadAsync(string path, CancellationToken cancellationToken);
    Task ReadChunkAsync(string path, int chunkSize);
    Task FlushAsync();
}
