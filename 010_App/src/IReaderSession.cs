public interface IReaderSession : System.IDisposable
{
    event System.EventHandler<NotificationEventArgs> SessionClosed;

    /// <summary>
    /// Reports whether the reader took the search as a bool.
    /// </summary>
    bool StartSearch(string searchText);

    int GetPageCount();

    int GetResultCount();

    bool FindNext();

    bool FindPrevious();

    void ClearSearch();

    string CurrentSearchText();

    string LastSearchText();
}
