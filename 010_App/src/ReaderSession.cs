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
    private string _searchText;
    private EventHandler<NotificationEventArgs>? _notificationReceived;

    public ReaderSession(IDolphinReaderService readerService)
    {
        _readerService = readerService;
        // Starts at -1 with an empty id, before any item is current.
        _currentIndex = -1;
        _searchText = string.Empty;
    }

    public void Dispose()
    {
        Dispose(true);
        // Cleanup has already run through Dispose(true), so the finalizer is skipped.
        GC.SuppressFinalize(this);
    }

    public event EventHandler<NotificationEventArgs>? SessionClosed
    {
        add => _notificationReceived += value;
        remove => _notificationReceived -= value;
    }

    /// <summary>
    /// Starts a search of the open book for the text; false when the reader refuses it.
    /// </summary>
    public bool StartSearch(string searchText)
    {
        ClearSearch();
        if (!_readerService.SearchIgnoreCase(searchText))
        {
            return false;
        }
        _searchText = searchText;
        return true;
    }

    public int GetPageCount() => (int)(_readerService.GetBookInformation()?.PageCount ?? 0);

    public int GetResultCount() => _readerService.GetSearchResultsCount();

    /// <summary>
    /// Moves to the next search result; false past the last one.
    /// </summary>
    public bool FindNext() => MoveToResult(_currentIndex + 1);

    /// <summary>
    /// Moves to the previous search result; before any, the search goes back from the last one.
    /// </summary>
    public bool FindPrevious() => MoveToResult(_currentIndex < 0 ? GetResultCount() - 1 : _currentIndex - 1);

    public void ClearSearch()
    {
        _currentIndex = -1;
        _searchText = string.Empty;
    }

    public string CurrentSearchText() => _searchText;

    public string LastSearchText() => _searchText;

    private bool MoveToResult(int index)
    {
        if (index < 0 || index >= GetResultCount() || !_readerService.NavigateToSearchResult(index))
        {
            return false;
        }
        _currentIndex = index;
        return true;
    }

    private void Dispose(bool disposing)
    {
        if (!_disposed && disposing)
        {
            _notificationReceived = null;
            ClearSearch();
        }
        _disposed = true;
    }
}
