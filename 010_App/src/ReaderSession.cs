using System;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

/// <summary>
/// Holds the state of an open reading session
/// </summary>
internal sealed partial class ReaderSession : IReaderSession, IDisposable
{
    private readonly IDolphinReaderService _readerService;
    private bool _disposed;
    private int _currentIndex;
    private string _currentId;
    private EventHandler<NotificationEventArgs>? _notificationReceived;

    public ReaderSession(IDolphinReaderService readerService)
    {
        _readerService = readerService;
        // Starts at -1 with an empty id, before any item is current.
        _currentIndex = -1;
        _currentId = string.Empty;
    }

    public void Dispose()
    {
        Dispose(true);
        // Cleanup has already run through Dispose(true), so the finalizer is skipped.
        GC.SuppressFinalize(this);
    }
}
