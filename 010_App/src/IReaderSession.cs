public interface IReaderSession : System.IDisposable
{
    event System.EventHandler<NotificationEventArgs> SessionClosed;

    /// <summary>
    /// Reports the open result as a bool.
    /// </summary>
    bool TryOpenBook(string path);

    int GetPageCount();

    int GetResultCount();

    bool FindNext();

    bool FindPrevious();

    void ClearSearch();

    string CurrentSearchText();

    string LastSearchText();
}
