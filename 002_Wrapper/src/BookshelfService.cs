using System.Collections.Specialized;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Helpers;
using NLog;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Properties;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Wrappers;
using Book = Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Book;

internal sealed class BookshelfService : IDolphinBookshelfService, IDisposable
{
    private readonly IDolphinBookshelfWrapper _dolphinBookshelfWrapper;
    private readonly ILookupService _httpService;
    
    private bool _disposed;
    
    /// <summary>
    /// Each field holds at most one pending request per operation kind. Starting a new request of
    /// that kind replaces the field, so the next callback completes only the most recent caller's
    /// task.
    /// </summary>
    private TaskCompletionSource _initializeBookshelfTaskCompletionSource;
    private TaskCompletionSource<List<Book>> _getBooksTaskCompletionSource;
    private TaskCompletionSource _loginTaskCompletionSource;
    private TaskCompletionSource _deleteBookTaskCompletionSource;
    private TaskCompletionSource<Book> _getBookInfoTaskCompletionSource;
    private TaskCompletionSource<Issue> _getIssueInfoTaskCompletionSource;
    private TaskCompletionSource<List<Magazine>> _getAllMagazinesTaskCompletionSource;
    private TaskCompletionSource _downloadBookTaskCompletionSource;
    private TaskCompletionSource _importBookTaskCompletionSource;
    private TaskCompletionSource<BookActionResult> _doBookActionTaskCompletionSource;
    private TaskCompletionSource<List<Category>> _getUpdatedCategoriesTaskCompletionSource;

    private BookshelfState _bookshelfState;

    public event EventHandler<LoggingEventArgs>? OnLogging;
    public event EventHandler? OnContentProvidersLoaded;
    public event EventHandler<double>? OnDownloadProgress;
    public event EventHandler<Message>? OnShowMessage;
    public event EventHandler<List<Category>>? OnCategoryUpdated;

    public BookshelfService(IDolphinBookshelfWrapper service, ILookupService httpService)
    {
        _dolphinBookshelfWrapper = service;
        _httpService = httpService;
        // The callbacks are registered before any request method can start a native call, so no
        // completion is missed.
        _dolphinBookshelfWrapper.SetBookshelfActions(OnBookshelfCallback, OnLogAction);
        _dolphinBookshelfWrapper.SetDownloadUpdatedAction(OnDownloadUpdatedAction);
        _dolphinBookshelfWrapper.SetImportUpdatedAction(OnImportUpdated);
    }

    /// <inheritdoc/>
    public void RegisterDynamicInputCallback(Func<Task<string>> dynamicInputCallback)
    {
        _dolphinBookshelfWrapper.RegisterDynamicInputCallback(dynamicInputCallback);
    }

    public void UnregisterDynamicInputCallback()
    {
        _dolphinBookshelfWrapper.UnregisterDynamicInputCallback();
    }

    /// <summary>
    /// Dispatches native callbacks to the pending task of the matching kind. Each completing case
    /// sets the result and clears the field, so a repeated callback of the same type finds
    /// null and does nothing. Calling SetResult twice on one TaskCompletionSource would throw
    /// InvalidOperationException. The books, categories and magazines cases clear the field first,
    /// so a request made as their task completes keeps its own.
    /// </summary>
    internal void OnBookshelfCallback(HwCallbackInfo callbackInfo)
    {
        if (callbackInfo == null)
            return;

        // PROGRESS_UPDATE and SHOW_MESSAGE skip this generic line; SHOW_MESSAGE logs its decoded
        // message below.
        if ((CallbackType)callbackInfo.callbackType != CallbackType.PROGRESS_UPDATE && (CallbackType)callbackInfo.callbackType != CallbackType.SHOW_MESSAGE)
            OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Callback in wrapper C# received. " + (CallbackType)callbackInfo.callbackType));

        switch ((CallbackType)callbackInfo.callbackType)
        {
            case CallbackType.BOOKSHELF_INITIALIZED:
                // The state is set before the task completes. Continuations can run synchronously
                // inside SetResult, and they must already see Initialized.
                _bookshelfState = BookshelfState.Initialized;

                _initializeBookshelfTaskCompletionSource?.SetResult();
                _initializeBookshelfTaskCompletionSource = null;
                break;

            // Logout success takes the login path. It raises OnContentProvidersLoaded and
            // completes a pending login task if one exists; Logout itself creates no task.
            case CallbackType.LOGIN_SUCCESS:
            case CallbackType.LOGOUT_SUCCESS:
                OnContentProvidersLoaded?.Invoke(this, EventArgs.Empty);

                _loginTaskCompletionSource?.SetResult();
                _loginTaskCompletionSource = null;
                break;

            case CallbackType.LOGIN_FAILED:
                _loginTaskCompletionSource?.SetException(new DolphinLoginFailedException());
                _loginTaskCompletionSource = null;
                break;

            case CallbackType.GET_BOOKS_SUCCESS:
                // The callback carries no payload. The result is read back from the wrapper when
                // the callback arrives.
                Interlocked.Exchange(ref _getBooksTaskCompletionSource, null)?.SetResult(GetBookSearchList());
                break;

            case CallbackType.GET_BOOK_INFO_SUCCESS:
                _getBookInfoTaskCompletionSource?.SetResult(CLIMapper.Convert(_dolphinBookshelfWrapper.GetBookInfoResult()));
                _getBookInfoTaskCompletionSource = null;
                break;

            case CallbackType.DO_BOOK_ACTION_SUCCESS:
                _doBookActionTaskCompletionSource?.SetResult(CLIMapper.Convert(_dolphinBookshelfWrapper.GetBookActionResult()));
                _doBookActionTaskCompletionSource = null;
                break;

            case CallbackType.DELETE_BOOK_SUCCESS:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Info, "DELETE_BOOK_SUCCESS"));
                _deleteBookTaskCompletionSource?.SetResult();
                _deleteBookTaskCompletionSource = null;
                break;

            case CallbackType.DELETE_BOOK_FAILED:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Error, "DELETE_BOOK_FAILED"));
                _deleteBookTaskCompletionSource?.SetException(new DolphinDeleteBookFailedException());
                _deleteBookTaskCompletionSource = null;
                break;

            case CallbackType.GET_UPDATED_CATEGORIES_SUCCESS:
                // The list is converted once and shared by the pending task and the event. The
                // event is raised on the thread pool, so subscriber work does not hold up the
                // return of this callback.
                var updatedCategories = CLIMapper.Convert(_dolphinBookshelfWrapper.GetUpdatedCategoriesResult());
                Interlocked.Exchange(ref _getUpdatedCategoriesTaskCompletionSource, null)?.SetResult(updatedCategories);
                Task.Run(() =>
                {
                    OnCategoryUpdated?.Invoke(this, updatedCategories);
                });
                break;

            case CallbackType.GET_ALL_MAGAZINES_SUCCESS:
                Interlocked.Exchange(ref _getAllMagazinesTaskCompletionSource, null)?.SetResult(CLIMapper.Convert(_dolphinBookshelfWrapper.GetMagazinesResult()));
                break;

            case CallbackType.GET_ISSUE_INFO_SUCCESS:
                _getIssueInfoTaskCompletionSource?.SetResult(CLIMapper.Convert(_dolphinBookshelfWrapper.GetIssueInfoResult()));
                _getIssueInfoTaskCompletionSource = null;
                break;

            case CallbackType.SHOW_MESSAGE:
                var message = CLIMapper.Convert(_dolphinBookshelfWrapper.GetMessage());
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Callback in wrapper C# received. " + message));
                // An EMPTY_CATEGORIES message completes a pending categories request with an empty
                // list. The message is still forwarded to OnShowMessage below.
                if ( message.Type == MessageType.EMPTY_CATEGORIES )
                {
                    OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Empty categories"));
                    _getUpdatedCategoriesTaskCompletionSource?.SetResult(new List<Category>());
                    _getUpdatedCategoriesTaskCompletionSource = null;
                }
                OnShowMessage?.Invoke(this, message);
                break;
        }
    }

    /// <summary>
    /// Action registered with the bookshelf wrapper.
    /// </summary>
    public void OnDownloadUpdatedAction( HwDownloadUpdated downloadUpdated )
    {
        if (downloadUpdated == null)
            return;
        else
        {
            if( !string.IsNullOrEmpty( downloadUpdated.message ))
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Download Updated = " + downloadUpdated.message));

            // Only SUCCESS, ABORTED and FAILED complete the pending download. UPDATE_PROGRESS
            // forwards its value to OnDownloadProgress, the other listed statuses only log, and
            // unlisted statuses are ignored.
            switch ((DownloadStatus)downloadUpdated.status)
        {
            case DownloadStatus.DOWNLOAD_IN_PROGRESS:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "DOWNLOAD_IN_PROGRESS"));
                break;

            case DownloadStatus.DOWNLOAD_IS_PAUSED:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug,"DOWNLOAD_IS_PAUSED"));
                break;

            case DownloadStatus.UPDATE_PROGRESS:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "UPDATE_PROGRESS value = " + downloadUpdated.progress));
                OnDownloadProgress?.Invoke(this, downloadUpdated.progress);
                break;

            case DownloadStatus.DOWNLOAD_IS_RESUMED:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "DOWNLOAD_IS_RESUMED"));
                break;

            case DownloadStatus.SUCCESS:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Download SUCCESS"));
                _downloadBookTaskCompletionSource?.SetResult();
                _downloadBookTaskCompletionSource = null;
                break;

            case DownloadStatus.ABORTED:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Download ABORTED"));
                _downloadBookTaskCompletionSource?.SetException(new DolphinDownloadBookAbortedException());
                _downloadBookTaskCompletionSource = null;
                break;

            case DownloadStatus.FAILED:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Download FAILED"));
                // The native message travels into the exception so callers can report why the
                // download failed.
                _downloadBookTaskCompletionSource?.SetException(new DolphinDownloadBookFailedException(downloadUpdated.message));
                _downloadBookTaskCompletionSource = null;
                break;
        }
        }
    }

    /// <inheritdoc />
    public Task InitializeBookshelfAsync()
    {
        // Both Initialized and Initializing count as instantiated, so a second call never starts
        // another native initialization. While initializing, it returns an already-completed task
        // rather than the pending one.
        if (IsBookshelfInstantiated())
            return Task.CompletedTask;

        // The state and task source are set before the native call starts, so a
        // BOOKSHELF_INITIALIZED callback finds them.
        // The task is taken from a local: the callback can complete it, and clear the field, first.
        _bookshelfState = BookshelfState.Initializing;
        TaskCompletionSource pending = _initializeBookshelfTaskCompletionSource = new TaskCompletionSource();
        
        // Invoke in a background thread to prevent from locking the UI thread
        Task.Run(_dolphinBookshelfWrapper.InitializeBookshelf);
        return pending.Task;
    }

    ///<inheritdoc/>
    public void LoadLocalBooks()
    {
        _dolphinBookshelfWrapper.LoadLocalBooks();
    }

    /// <inheritdoc />
    public Task<List<Book>> GetBooksAsync()
    {
        // This reads the local books from the wrapper. It is separate from the search task source,
        // which only SearchAsync uses.
        return Task.Run(GetLocalBooks);
    }

    public List<Book> GetBookSearchList()
    {
        return CLIMapper.Convert(_dolphinBookshelfWrapper.GetBookSearchList());
    }

    /// <inheritdoc />
    public List<ContentProvider> GetBooksProviders()
    {
        return CLIMapper.Convert(_dolphinBookshelfWrapper.GetBooksProviders());
    }

    /// <inheritdoc />
    public List<ContentProvider> GetMagazinesProviders()
    {
        return CLIMapper.Convert(_dolphinBookshelfWrapper.GetMagazinesProviders());
    }

    /// <inheritdoc />
    public Task<List<Category>> GetUpdatedCategoriesAsync(string contentProviderId, string contentType)
    {
        // The task is taken from a local: the callback can complete it, and clear the field, first.
        TaskCompletionSource<List<Category>> pending = _getUpdatedCategoriesTaskCompletionSource = new TaskCompletionSource<List<Category>>();

        //Put the call to C++ in a thread, because it could block for more than 200ms.
        Task.Run(() =>
        {
            _dolphinBookshelfWrapper.GetUpdatedCategories(contentProviderId, contentType);
        });
        return pending.Task;
    }

    /// <inheritdoc />
    public List<ContentProvider> GetLoggedInProviders()
    {
        List<ContentProvider> loggedInProviders = CLIMapper.Convert(_dolphinBookshelfWrapper.GetLoggedInProviders());
        // The loop iterates over a copy because removing from the list being enumerated would
        // throw InvalidOperationException.
        foreach( var item in loggedInProviders.ToList() )
        {
            // A NOT_LOGGED_IN provider is still kept when its id is among the favourite free
            // providers. Only logged-out non-favourites are removed.
            if( item.LoginStatus == LoginStatus.NOT_LOGGED_IN && !IsFreeProviderInFavorites(item.Id))
            {
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Remove logged out provider from logged-in list: " + item.Name + " with id: "));
                loggedInProviders.Remove( item );
            }
        }

        return loggedInProviders;
    }

    ///<inheritdoc/>
    public List<ContentProvider> GetLoggedInMagazinesProviders()
    {
        return GetLoggedInProviders().Where(c => c.Type == (int)ContentProviderType.typeMagazine).ToList();
    }

    ///<inheritdoc/>
    public bool SubscribeToMagazine(Magazine magazine)
    {
        return SubscribeToMagazine(magazine.Handle.Id, magazine.Name, magazine.IsSubscribed);
    }

    ///<inheritdoc/>
    public bool SubscribeToMagazine(uint id, string title, bool isSubscribed)
    {
        // The subscription flag is supplied by the caller and not queried. When it is true, no
        // native call is made and the method returns false.
        if( isSubscribed )
        {
            OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Magazine already subscribed: " + title));
            return false;
        }

        return _dolphinBookshelfWrapper.Subscribe(id);
    }

    ///<inheritdoc/>
    public bool UnsubscribeToMagazine(Magazine magazine)
    {
        return UnsubscribeToMagazine(magazine.Handle.Id, magazine.Name, magazine.IsSubscribed);
    }

    ///<inheritdoc/>
    public bool UnsubscribeToMagazine(uint id, string title, bool isSubscribed)
    {
        // When the caller-supplied flag says the magazine is not subscribed, no native call is
        // made and the method returns false.
        if (!isSubscribed)
        {
            OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Magazine not subscribed: " + title));
            return false;
        }

        return _dolphinBookshelfWrapper.Unsubscribe(id);
    }

    /// <inheritdoc />
    public Task LoginAsync(string contentProviderId, string email, string password, bool keepMeLoggedIn)
    {
        // The task source is created before the background call, so a callback arriving right
        // after Login still finds it. LOGIN_SUCCESS, LOGOUT_SUCCESS and LOGIN_FAILED complete it.
        // The task is taken from a local: the callback can complete it, and clear the field, first;
        // its awaiter resumes off the callback, after the field is cleared.
        TaskCompletionSource pending = _loginTaskCompletionSource = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

        //Put the call to C++ in a thread, because it could block for more than 200ms.
        Task.Run(() =>
        {
            _dolphinBookshelfWrapper.Login(contentProviderId, email, password, keepMeLoggedIn);
        });
        return pending.Task;
    }

    ///<inheritdoc/>
    public Task LoginCachedAsync(string contentProviderId)
    {
        // The task is taken from a local: the callback can complete it, and clear the field, first;
        // its awaiter resumes off the callback, after the field is cleared.
        TaskCompletionSource pending = _loginTaskCompletionSource = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

        //Put the call to C++ in a thread, because it could block for more than 200ms.
        Task.Run(() =>
        {
            _dolphinBookshelfWrapper.LoginCached(contentProviderId);
        });
        return pending.Task;
    }

    /// <inheritdoc />
    public void Logout(string contentProviderId)
    {
        _dolphinBookshelfWrapper.Logout(contentProviderId);
    }

    /// <inheritdoc />
    public void LogOutAllContentProviders()
    {
        foreach (var provider in GetLoggedInProviders())
            Logout(provider.Id);
    }

    /// <inheritdoc />
    public Task<List<Book>> SearchAsync(string contentProviderId, string contentTypeId, string nameSearchTerm, int nameSearchStrategy)
    {
        // The task is taken from a local: the callback can complete it, and clear the field, first.
        TaskCompletionSource<List<Book>> pending = _getBooksTaskCompletionSource = new TaskCompletionSource<List<Book>>();

        //Put the call to C++ in a thread, because it could block for more than 200ms.
        Task.Run(() =>
        {
            _dolphinBookshelfWrapper.Search(contentProviderId, contentTypeId, nameSearchTerm, nameSearchStrategy);
        });

        return pending.Task;
    }

    public Task DeleteBookAsync(Book book)
    {
        return DeleteBookAsync(book.Handle.Id);
    }

    public Task DeleteBookAsync(uint id)
    {
        // The task is taken from a local: the callback can complete it, and clear the field, first;
        // its awaiter resumes off the callback, after the field is cleared.
        TaskCompletionSource pending = _deleteBookTaskCompletionSource = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

        //Put the call to C++ in a thread, because it could block for more than 200ms.
        Task.Run(() =>
        {
            _dolphinBookshelfWrapper.DeleteBook(id);
        });

        return pending.Task;
    }

    /// <inheritdoc />
    public Task<List<Magazine>> GetAllMagazinesAsync( string contentProviderId, string contentTypeId )
    {
        // The task is taken from a local: the callback can complete it, and clear the field, first.
        TaskCompletionSource<List<Magazine>> pending = _getAllMagazinesTaskCompletionSource = new TaskCompletionSource<List<Magazine>>();

        //Put the call to C++ in a thread, because it could block for more than 200ms.
        Task.Run(() =>
        {
            _dolphinBookshelfWrapper.GetAllMagazines(contentProviderId, contentTypeId);
        });

        return pending.Task;
    }

    /// <inheritdoc />
    public Task<Issue> GetIssueInfoAsync( string issueId, string edition, uint magazineHandleId)
    {
        _getIssueInfoTaskCompletionSource = new TaskCompletionSource<Issue>();

        //Put the call to C++ in a thread, because it could block for more than 200ms.
        Task.Run(() =>
        {
            _dolphinBookshelfWrapper.GetIssueInfo(issueId, edition, magazineHandleId);
        });

        return _getIssueInfoTaskCompletionSource.Task;
    }

    /// <inheritdoc />
    public Task<Book> GetBookInfoAsync(uint id, bool isUsingCache = false)
    {
        _getBookInfoTaskCompletionSource = new TaskCompletionSource<Book>();

        //Put the call to C++ in a thread, because it could block for more than 200ms.
        Task.Run(() =>
        {
            _dolphinBookshelfWrapper.GetBookInfo(id, isUsingCache);
        });

        return _getBookInfoTaskCompletionSource.Task;
    }

    ///<inheritdoc/>
    public Task DownloadBookAsync( Book book, Location downloadLocation, bool pingUrl = false )
    {
        return DownloadBookAsync(book.Handle.Id, downloadLocation.ContentType, pingUrl: pingUrl);
    }

    ///<inheritdoc/>
    public async Task DownloadBookAsync(uint id, string contentType, bool isCached = false, bool pingUrl = false)
    {
        // If the book info or a current location is missing, this throws and the native Download
        // is never called.
        _downloadBookTaskCompletionSource = new TaskCompletionSource();
        Book book = await GetBookInfoAsync(id, isCached);
        if (book == null)
        {
            throw new DolphinDownloadBookFailedException();
        }
        // A null result means no location in the book qualifies for download.
        Location currentDownloadLocation = FileFormatSupportHelper.GetCurrentDownloadLocation(book.LocationsList);
        if (currentDownloadLocation == null)
        {
            throw new DolphinDownloadBookFailedException();
        }

        if( pingUrl && currentDownloadLocation.Url.StartsWith("http"))
        {
            if (!(await _httpService.LookupAsync(currentDownloadLocation.Url, default)).IsSuccess())
                throw new DolphinDownloadBookInvalidUrlException();
        }

        // The native call is not awaited here. Completion comes only through
        // OnDownloadUpdatedAction.
        Task.Run(() =>
        {
            _dolphinBookshelfWrapper.Download(book.Handle.Id, contentType);
        });
        await  _downloadBookTaskCompletionSource.Task;
    }

    ///<inheritdoc/>
    public void AbortDownloadBook()
    {
        _dolphinBookshelfWrapper.AbortDownload();
    }

    /// <inheritdoc />
    public async Task DownloadIssueAsync(string issueId, string edition, uint magazineHandleId)
    {
        // Unlike DownloadBookAsync, the download task source is created only after the issue info
        // has arrived.
        Issue issue = await GetIssueInfoAsync(issueId, edition, magazineHandleId);
        if (issue == null)
        {
            throw new DolphinDownloadBookFailedException();
        }

        _downloadBookTaskCompletionSource = new TaskCompletionSource();
        Task.Run(() =>
        {
            // Progress is reset to 0 before the native download starts, so listeners do not keep
            // the last reported value.
            OnDownloadProgress?.Invoke(this, 0);
            _dolphinBookshelfWrapper.DownloadIssue(magazineHandleId);
        });
        
        await _downloadBookTaskCompletionSource.Task;
    }

    /// <inheritdoc />
    public Task<List<Magazine>> GetSubscribedMagazinesAsync()
    {
        OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "GetSubscribedMagazinesAsync"));

        // Subscribed magazines reuse the all-magazines task source, so GET_ALL_MAGAZINES_SUCCESS
        // completes this request too.
        // The task is taken from a local: the callback can complete it, and clear the field, first.
        TaskCompletionSource<List<Magazine>> pending = _getAllMagazinesTaskCompletionSource = new TaskCompletionSource<List<Magazine>>();
        Task.Run(_dolphinBookshelfWrapper.GetSubscribedMagazines);
        return pending.Task;
    }


    /// <inheritdoc />
    public Task DeleteIssueAsync(Issue issue, uint magazineHandleId)
    {
        OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug,"Deleting issue " + issue.Name + " with ID: " + magazineHandleId));

        // The model deletion and file removal run on the thread pool. The returned task completes
        // without waiting for them.
        Task.Run(() =>
        {
            // Call wrapper to delete the model
            _dolphinBookshelfWrapper.DeleteIssue(issue.Id, issue.Edition, magazineHandleId);

            // Delete the files aswell available locations
            foreach (Location location in issue.Locations)
            {
                // Each location gets its own try, so one failing path does not stop the rest.
                // Failures are logged at Debug.
                try
                {
                    // A location may be a file or a directory, and a directory is removed
                    // recursively. Relative URLs resolve against the current directory.
                    string fullPath = Path.GetFullPath(location.Url);

                    if (File.Exists(fullPath))
                        File.Delete(fullPath);
                    else if (Directory.Exists(fullPath))
                        Directory.Delete(fullPath, true);
                }
                catch (Exception e)
                {
                    OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, e.Message, e ));
                }
            }
        });
        return Task.CompletedTask;
    }

    ///<inheritdoc/>
    public void DeleteIssues(List<Issue> issueCandidates, uint magazineHandleId)
    {
        foreach (Issue issue in issueCandidates)
        {
            // Only issues that are available locally are deleted, and every one is deleted with
            // the same magazineHandleId.
            if (issue.AvailableLocally)
                DeleteIssueAsync( issue, magazineHandleId );
        }
    }

    ///<inheritdoc/>
    public Task<BookActionResult> DoBookActionAsync(Book book)
    {
        _doBookActionTaskCompletionSource = new TaskCompletionSource<BookActionResult>();

        //Put the call to C++ in a thread, because it could block for more than 200ms.
        Task.Run(() =>
        {
            // The uint id is cast to int. Ids above int.MaxValue wrap to negative values, for
            // example 3000000000 becomes -1294967296.
            _dolphinBookshelfWrapper.DoBookAction(book.AvailableBookActions, (int)book.Handle.Id);
        });

        return _doBookActionTaskCompletionSource.Task;
    }

    /// <summary>
    /// Action registered with the bookshelf wrapper.
    /// </summary>
    public void OnImportUpdated( HwImportUpdated importUpdated )
    {
        if (importUpdated == null)
            return;
        else
        {
            // The alreadyImported flag is checked before the status. It fails the pending import
            // with DolphinAlreadyImportedException, and the status is ignored.
            if( importUpdated.alreadyImported )
            {
                _importBookTaskCompletionSource?.SetException(new DolphinAlreadyImportedException());
                _importBookTaskCompletionSource = null;
                return;
            }

            switch ((BookImportStatus)importUpdated.status)
            {
                case BookImportStatus.IMPORT_IN_PROGRESS:
                    OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "IMPORT_IN_PROGRESS"));
                    break;

                case BookImportStatus.IMPORT_IS_PAUSED:
                    OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "IMPORT_IS_PAUSED"));
                    break;

                case BookImportStatus.UPDATE_PROGRESS_STEP_DIRECTORY_ROUGH:
                    // This logs a count, for example "Copied 3/10 files" when 3 of 10 files are
                    // done.
                    OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Copied " + importUpdated.filesCopied + "/" + importUpdated.numFiles + " files"));
                    break;

                case BookImportStatus.UPDATE_PROGRESS_STEP_DIRECTORY_FINE:
                    OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "UPDATE_PROGRESS_STEP_DIRECTORY_FINE"));
                    break;

                case BookImportStatus.SUCCESS:
                    OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "Import SUCCESS"));
                    _importBookTaskCompletionSource?.SetResult();
                    _importBookTaskCompletionSource = null;
                    break;

                case BookImportStatus.ABORTED:
                    OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Error, "Import ABORTED"));
                    _importBookTaskCompletionSource?.SetException(new DolphinImportBookAbortedException());
                    _importBookTaskCompletionSource = null;
                    break; 

                case BookImportStatus.FAILED:
                    OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Error, "Import Failed"));
                    _importBookTaskCompletionSource?.SetException(new DolphinImportBookFailedException());
                    _importBookTaskCompletionSource = null;
                    break;

            }
        }
    }

    ///<inheritdoc/>
    public bool IsValidBook(string unzippedPath)
    {
        return _dolphinBookshelfWrapper.IsValidBook(unzippedPath);
    }

    ///<inheritdoc/>
    public Task ImportBookAsync(string unzippedPath)
    {
        // The task source is created before the background call. The SUCCESS, ABORTED, FAILED and
        // already-imported updates complete it. The task is taken from a local, since the import can
        // finish, and clear the field, before this returns; its awaiter resumes off the callback,
        // after the field is cleared, so a next import's source is not cleared with it.
        TaskCompletionSource importBook = _importBookTaskCompletionSource = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        Task.Run(() =>
        {
            _dolphinBookshelfWrapper.ImportBook(unzippedPath);
        });
        return importBook.Task;
     }

    ///<inheritdoc/>
    public void AbortImport()
    {
        _dolphinBookshelfWrapper.AbortImport();
    }

    private bool IsBookshelfInstantiated()
    {
        return _bookshelfState == BookshelfState.Initialized || _bookshelfState == BookshelfState.Initializing;
    }

    /// <summary>
    /// Action to log from C++.
    /// </summary>
    private void OnLogAction(HwLogInfo logInfo)
    {
        // A null info or null message is dropped. Level strings that are not listed fall back to
        // Info.
        if (logInfo?.message == null)
            return;

        var logLevel = LogLevel.Info;

        switch (logInfo.logLevel)
        {
            case "HW_LOG_DEBUG":
                logLevel = LogLevel.Debug;
                break;
            case "HW_LOG_ERROR":
                logLevel = LogLevel.Error;
                break;
            case "HW_LOG_WARNING":
                logLevel = LogLevel.Warn;
                break;
        }

        OnLogging?.Invoke(this, new LoggingEventArgs(logLevel, logInfo.message));
    }

    /// <inheritdoc />
    public void AddFreeProviderToFavorites(string contentProviderId)
    {
        // A missing collection counts as not present. Duplicate ids are never added.
        if (Settings.Default.FreeProviderIdFavorites?.Contains(contentProviderId) ?? false)
        {
            OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Warn,contentProviderId + " already in favorite"));
            return;
        }

        var setting = Settings.Default;
        // The setting may be null until the first favourite is added, so the collection is created
        // before Add.
        setting.FreeProviderIdFavorites ??= new StringCollection();
        
        Settings.Default.FreeProviderIdFavorites.Add(contentProviderId);
        // The change is saved at once, so it persists even if the process ends without another
        // Save.
        Settings.Default.Save();

        OnLogging?.Invoke(this,
            new LoggingEventArgs(LogLevel.Debug,
                $"Setting '{nameof(Settings.Default.FreeProviderIdFavorites)}' add {contentProviderId}"));
    }

    /// <inheritdoc />
    public void RemoveFreeProviderFromFavorites(string contentProviderId)
    {
        // Removing an id that is absent, or removing from a null collection, changes nothing. The
        // settings are still saved and the removal logged.
        Settings.Default.FreeProviderIdFavorites?.Remove(contentProviderId);
        Settings.Default.Save();

        OnLogging?.Invoke(this,
            new LoggingEventArgs(LogLevel.Debug,
                $"Setting '{nameof(Settings.Default.FreeProviderIdFavorites)}' removed {contentProviderId}"));
    }

    /// <inheritdoc />
    public bool IsFreeProviderInFavorites(string contentProviderId)
    {
        if (Settings.Default.FreeProviderIdFavorites?.Contains(contentProviderId) ?? false)
        {
            OnLogging?.Invoke(this,
                new LoggingEventArgs(LogLevel.Debug,
                    $"Setting '{nameof(Settings.Default.FreeProviderIdFavorites)}' contain {contentProviderId}"));
            return true;
        }

        return false;
    }

    public void Dispose() 
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        // Dispose is idempotent, and OnDestroy runs at most once.
        if (_disposed)
            return;

        // Native teardown runs only on the explicit Dispose path.
        if (disposing)
        {
            _dolphinBookshelfWrapper.OnDestroy();
        }

        _disposed = true;
    }

    /// <summary>
    /// Get the list of Books owned by all the logged in ContentProviders
    /// </summary>
    /// <returns>List of Books owned by all the logged in ContentProviders</returns>
    private List<Book> GetLocalBooks()
    {
        return CLIMapper.Convert(_dolphinBookshelfWrapper.GetBooks());
    }
}
