using System;

/// <summary>
/// A download that could not be started: the book has nothing to download.
/// </summary>
public sealed class DownloadOperationException : Exception
{
    public DownloadOperationException(string message) : base(message)
    {
    }
}
