// Stand-in for DolphinNative.BookshelfCoreWrapper, the bookshelf engine of the C++/CLI DolphinNative assembly. It keeps
// a books folder of its own (under the local application data, named after the program that initializes it), imports
// book files into it and lists them back. It holds no catalogue and no magazines, so searches, categories and magazine
// lists answer empty. What needs the content providers' servers (login, providers, a book or issue it does not hold,
// download, book actions) answers as an unreachable server does.
namespace DolphinNative;

public class BookshelfCoreWrapper
{
    // The numbers of the callbacks, statuses and handle kinds, as the wrapper's enums (Core.Models.Enums) read them.
    private const int BOOKSHELF_INITIALIZED = 28, LOGIN_FAILED = 30, LOGOUT_SUCCESS = 31, GET_BOOKS_SUCCESS = 32,
        GET_BOOK_INFO_SUCCESS = 33, DELETE_BOOK_SUCCESS = 35, DELETE_BOOK_FAILED = 36, GET_UPDATED_CATEGORIES_SUCCESS = 37,
        GET_ALL_MAGAZINES_SUCCESS = 38, SHOW_MESSAGE = 40;
    private const int DOWNLOAD_FAILED = 13;
    private const int IMPORT_IN_PROGRESS = 7, IMPORT_STEP_DIRECTORY_ROUGH = 9, IMPORT_SUCCESS = 11, IMPORT_ABORTED = 12,
        IMPORT_FAILED = 13;
    private const int HANDLE_BOOK = 2;
    private const string Unreachable = "The content provider's server cannot be reached.";

    /// <summary>Asks the user for the input a server's message needs; no server is reached, so none asks.</summary>
    public static DynamicInputCallbackDelegate dynamicInputCallback;

    private readonly object _lock = new();
    private readonly Dictionary<uint, CliBook> _books = new();
    private uint _nextHandleId = 1;
    private string _booksFolder;
    private volatile bool _importAborted;
    private CliBook _bookInfoResult;
    private CliMessage _message;
    private Action<HwCallbackInfo> _callback;
    private Action<HwLogInfo> _log;
    private Action<HwDownloadUpdated> _downloadUpdated;
    private Action<HwImportUpdated> _importUpdated;

    public void setBookshelfActions(Action<HwCallbackInfo> callback, Action<HwLogInfo> log)
    {
        _callback = callback;
        _log = log;
    }

    public void setDownloadUpdatedAction(Action<HwDownloadUpdated> downloadUpdated) => _downloadUpdated = downloadUpdated;

    public void setImportUpdatedAction(Action<HwImportUpdated> importUpdated) => _importUpdated = importUpdated;

    public void initializeBookshelf(string name, string username, string password)
    {
        _booksFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), name, "Books");
        Directory.CreateDirectory(_booksFolder);
        loadLocalBooks();
        Raise(BOOKSHELF_INITIALIZED);
    }

    /// <summary>Lists the books folder again: files gone are dropped, new files are added.</summary>
    public void loadLocalBooks()
    {
        if (_booksFolder == null)
            return;
        lock (_lock)
        {
            foreach (var gone in _books.Where(b => !File.Exists(b.Value.localId)).ToList())
                _books.Remove(gone.Key);
            foreach (var path in Directory.GetFiles(_booksFolder).Where(p => _books.Values.All(b => b.localId != p)))
                Add(path);
        }
    }

    public List<CliBook> getBooks()
    {
        lock (_lock)
            return _books.Values.ToList();
    }

    public bool isValidBook(string filePath) => File.Exists(filePath) && new FileInfo(filePath).Length > 0;

    public void importBook(string filePath)
    {
        _importAborted = false;
        if (_booksFolder == null || !isValidBook(filePath))
        {
            Log("HW_LOG_ERROR", "Not a book file: " + filePath);
            Import(IMPORT_FAILED, 0);
            return;
        }

        var target = Path.Combine(_booksFolder, Path.GetFileName(filePath));
        if (File.Exists(target))
        {
            _importUpdated?.Invoke(new HwImportUpdated { alreadyImported = true, numFiles = 1 });
            return;
        }

        Import(IMPORT_IN_PROGRESS, 0);
        if (_importAborted)
        {
            Import(IMPORT_ABORTED, 0);
            return;
        }
        try
        {
            File.Copy(filePath, target);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            Log("HW_LOG_ERROR", e.Message);
            Import(IMPORT_FAILED, 0);
            return;
        }
        Import(IMPORT_STEP_DIRECTORY_ROUGH, 1);
        lock (_lock)
            Add(target);
        Import(IMPORT_SUCCESS, 1);
    }

    public void abortImport() => _importAborted = true;

    /// <summary>A book of the books folder is answered from it; any other book would be on a server.</summary>
    public void getBookInfo(uint bookId, bool isLocal)
    {
        CliBook book;
        lock (_lock)
            _books.TryGetValue(bookId, out book);
        if (book == null)
        {
            ShowUnreachable();
            return;
        }
        _bookInfoResult = book;
        Raise(GET_BOOK_INFO_SUCCESS);
    }

    public CliBook getBookInfoResult() => _bookInfoResult;

    public void deleteBook(uint bookId)
    {
        CliBook book;
        lock (_lock)
            _books.TryGetValue(bookId, out book);
        try
        {
            if (book == null)
            {
                Raise(DELETE_BOOK_FAILED);
                return;
            }
            File.Delete(book.localId);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            Log("HW_LOG_ERROR", e.Message);
            Raise(DELETE_BOOK_FAILED);
            return;
        }
        lock (_lock)
            _books.Remove(bookId);
        Raise(DELETE_BOOK_SUCCESS);
    }

    /// <summary>Issues come only with downloads, so there is none kept here to delete.</summary>
    public void deleteIssue(string issueId, string edition, uint magazineHandleId)
    {
    }

    public void login(string providerId, string username, string password, bool cacheData)
    {
        Log("HW_LOG_ERROR", Unreachable);
        Raise(LOGIN_FAILED);
    }

    public void loginCached(string providerId) => login(providerId, null, null, false);

    /// <summary>Dropping a session needs no server.</summary>
    public void logout(string providerId) => Raise(LOGOUT_SUCCESS);

    // The providers come from their servers, so none is known.
    public List<CliContentProvider> getBooksProviders() => new();

    public List<CliContentProvider> getMagazinesProviders() => new();

    public List<CliContentProvider> getLoggedInProviders() => new();

    public void search(string providerId, string categoryFilter, string searchTerm, int page) => Raise(GET_BOOKS_SUCCESS);

    public List<CliBook> getBookSearchList() => new();

    public void getUpdatedCategories(string providerId, string dynamicMenuId) => Raise(GET_UPDATED_CATEGORIES_SUCCESS);

    public List<CliCategory> getUpdatedCategoriesResult() => new();

    public void getAllMagazines(string providerId, string categoryFilter) => Raise(GET_ALL_MAGAZINES_SUCCESS);

    public void getSubscribedMagazines() => Raise(GET_ALL_MAGAZINES_SUCCESS);

    public List<CliMagazine> getMagazinesResult() => new();

    public void getIssueInfo(string issueId, string edition, uint magazineHandleId) => ShowUnreachable();

    public CliIssue getIssueInfoResult() => null;

    public bool subscribe(uint magazineHandleId) => false;

    public bool unsubscribe(uint magazineHandleId) => false;

    public void doBookAction(int bookAction, int bookHandleId) => ShowUnreachable();

    public CliBookActionResult getBookActionResult() => null;

    public void download(uint bookId, string contentType) => DownloadFailed();

    public void downloadIssue(uint magazineHandleId) => DownloadFailed();

    /// <summary>Downloads fail at once, so none is running to abort.</summary>
    public void abortDownload()
    {
    }

    public CliMessage getMessage() => _message;

    public void onDestroy()
    {
        _callback = null;
        _log = null;
        _downloadUpdated = null;
        _importUpdated = null;
        lock (_lock)
            _books.Clear();
    }

    private void Add(string path)
    {
        var id = _nextHandleId++;
        _books[id] = new CliBook
        {
            id = id.ToString(),
            title = Path.GetFileNameWithoutExtension(path),
            author = string.Empty,
            edition = string.Empty,
            language = string.Empty,
            contentProviderId = string.Empty,
            availableLocally = true,
            localId = path,
            thumbnail = string.Empty,
            description = string.Empty,
            handle = new CliHandle { id = id, type = HANDLE_BOOK },
            location = { new CliLocation { contentType = "text/plain", url = path, availableLocally = true, size = (uint)new FileInfo(path).Length } },
        };
    }

    private void ShowUnreachable()
    {
        _message = new CliMessage { title = "Bookshelf", message = Unreachable };
        Log("HW_LOG_ERROR", Unreachable);
        Raise(SHOW_MESSAGE);
    }

    private void DownloadFailed()
    {
        Log("HW_LOG_ERROR", Unreachable);
        _downloadUpdated?.Invoke(new HwDownloadUpdated { status = DOWNLOAD_FAILED, message = Unreachable });
    }

    private void Raise(int callbackType) => _callback?.Invoke(new HwCallbackInfo { callbackType = callbackType });

    private void Import(int status, int filesCopied) =>
        _importUpdated?.Invoke(new HwImportUpdated { status = status, filesCopied = filesCopied, numFiles = 1 });

    private void Log(string level, string message) => _log?.Invoke(new HwLogInfo { logLevel = level, message = message });
}
