using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Helpers;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Reader;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Wrappers;
using NLog;

// Internal service that forwards calls and callbacks of the native reader
internal sealed class DolphinReaderService : IDolphinReaderService
{
    // THESE ARE PRIVATE VARIABLES ONLY ACCESSIBLE BY THE METHODS IN THIS CLASS

    // Library objects
    private readonly IDolphinReaderWrapper _reader;

    /// <summary>
    /// Nothing in this class moves it back once it is Initialized.
    /// </summary>
    private ReaderState state;

    // A boolean to keep track of whether the page has been reported as loaded
    private bool _isPageLoaded;

    // Audio positions
    private double _mediaCurrentPosition;

    // Tracks the pending book loading operation
    private TaskCompletionSource<OperationStatus> _readerTaskProcess;

    // This event is called, whenever this class generates a new log message
    public event EventHandler<LoggingEventArgs> OnLogging;

    // This event is called, whenever the current ust position has changed
    public event EventHandler<PositionChangedEventArgs> OnPositionChanged;

    // This event is called, whenever the native reader sends a javascript callback
    public event EventHandler<JavascriptCallbackEventArgs> OnJavascript;

    // This event is called, whenever a resource (href) is called
    public event EventHandler<ResourceLoadedEventArgs> ResourceLoaded;

    // This event is called, whenever the audio playback state has changed
    public event EventHandler<AudioPlaybackStateChangedEventArgs> OnAudioPlaybackStateChanged;

    // This event is called, whenever the document has been loaded
    public event EventHandler DocumentLoaded;

    // A boolean to keep track of whether the saved position still has to be restored
    private bool _isResourceFetched = true;

    // The resource reported by the native reader
    private string _resourceId = string.Empty;

    // Constructor for the reader, takes parameter of our dolphin native (dll) object
    public DolphinReaderService(IDolphinReaderWrapper reader)
    {
        // Assigning the local variables from constructor to our class variables
        this._reader = reader;

        // Set properties on native instance for future callbacks
        _reader.SetOnPositionChangedCallBack(OnPositionChangedCallBack);
        // Callbacks can fire as soon as they are registered. Field initialisers have already run
        // by then, so the restore flag is already true.
        this._reader.SetLoadResourceCallback(OnResourceLoaded);
        _reader.SetLoggerInfoActions(HandleLoggerInfo);
        this._reader.SetRenderCallback(OnRenderCallback);
        this._reader.SetJavascriptCallback(OnJavascriptCallback);
        _reader.SetOnAudioPlaybackStateChangedCallback(OnAudioPlaybackStateChangedCallback);
    }

    public void InitializeUstReader(ReaderTheme theme)
    {
        // Only a call made while Idle initialises the native reader; later calls do nothing.
        if(state != ReaderState.Idle) return;
        
        _reader.InitializeUstReader(theme);
        state = ReaderState.Initialized;
        OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"Ust Reader spawned", null));
    }

    // Method to load a book
    public Task<OperationStatus> LoadBookAsync(
        string bookPath,
        string loadKey,
        bool startPlaying = true,
        double? mediaCurrentPosition = null)
    {
        // Cancel any existing task
        _readerTaskProcess?.TrySetResult(OperationStatus.Cancel);

        // Create a new task to track the loading process. The task is taken from a local: the
        // OnDocumentLoaded callback can complete it, and clear the field, before this returns.
        TaskCompletionSource<OperationStatus> pending = _readerTaskProcess = new();

        // Relative paths are resolved against the current directory of the process before the work
        // leaves the caller's thread.
        bookPath = Path.GetFullPath(bookPath);
        // A null position becomes 0, which turns off the position restore in OnResourceLoaded.
        _mediaCurrentPosition = mediaCurrentPosition ?? default;


        // Offload to background
        _ = Task.Run(() =>
        {
            // LoadBook runs on a pool thread so the caller is not blocked. The task ends with
            // Failure if LoadBook returns false, otherwise with Success when the OnDocumentLoaded
            // render callback arrives.
            if (!_reader.LoadBook(bookPath, loadKey, startPlaying))
                _readerTaskProcess?.TrySetResult(OperationStatus.Failure);
        });

        return pending.Task;
    }

    // Method to get book information from the native library
    public BookInformation? GetBookInformation()
    {
        // Ask the native for information
        var info = _reader.GetBookInformation();

        // A null object has been read
        if (info is null) return default;

        return new(info);
    }

    // Method to get book position information from the native library
    public BookPositionInformation? GetBookPositionInfo()
    {
        // Ask the native for information
        var info = _reader.GetBookPositionInfo();

        // A null object has been read
        if (info is null) return default;

        return CLIMapper.Convert(info);
    }

    // Method to get current position in the native library
    public double GetRelativePosition()
    {
        return _reader.GetRelativePosition();
    }

    // Method to evaluate javascript code
    public void EvaluateJavascript(string javascriptCode)
    {
        _reader.EvaluateJavascript(javascriptCode);
    }

    // Method to close the native book
    public void CloseBook()
    {
        // Resetting these lets the next book restore its saved position and report its first
        // resource again.
        _isResourceFetched = true;
        _resourceId = string.Empty;
        _isPageLoaded = false;
        _reader.CloseBook();
    }

    // Method to navigate to a relative position in the native library
    public bool RelativePositionNavigateTo(double relativePosition)
    {
        return _reader.RelativePositionNavigateTo(relativePosition);
    }

    // Method to go to the beginning of a book in the native library
    public bool GoToBeginningOfBook()
    {
        return _reader.GoToBeginningOfBook();
    }

    // Method to go to the end of a book in the native library
    public bool GoToEndOfBook()
    {
        return _reader.GoToEndOfBook();
    }

    // Method to navigate to a given page number in the native library
    public bool PagesNavigateTo(int pageNumber)
    {
        return _reader.PagesNavigateTo(pageNumber);
    }

    // Method to navigate to a given NCX index in the native library
    public bool HeadingsNavigateTo(int ncxIndex)
    {
        return _reader.HeadingsNavigateTo(ncxIndex);
    }

    // Method to navigate to the next heading in the native library
    public bool NavigateNextHeading(int level)
    {
        OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"Level: {level}"));
        return _reader.NavigateNextHeading(level);
    }

    // Method to navigate to the previous heading in the native library
    public bool NavigatePreviousHeading(int level)
    {
        OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"Level: {level}"));
        return _reader.NavigatePreviousHeading(level);
    }

    // Method to navigate to a bookmark in the native library by index
    public bool NavigateToBookmark(int index)
    {
        return _reader.NavigateToBookmark(index);
    }

    // Method to navigate of a specific mode
    public bool NavigationOfMode(ReaderNavigationMode mode, bool next)
    {
        return _reader.NavigationOfMode(mode, next);
    }

    // Method to search ignore case
    public bool SearchIgnoreCase(string valueToSearch)
    {
        return _reader.SearchIgnoreCase(valueToSearch);
    }

    // Method to navigate to a search result
    public bool NavigateToSearchResult(int index)
    {
        return _reader.NavigateToSearchResult(index);
    }

    // Method to get search result count
    public int GetSearchResultsCount()
    {
        return _reader.GetSearchResultsCount();
    }

    // Method to get the page of a search result by index
    public int GetSearchResultPage(int index)
    {
        return _reader.GetSearchResultPage(index);
    }

    // Method to get the text of a search result by index
    public string GetSearchResultText(int index)
    {
        return _reader.GetSearchResultText(index);
    }

    // Method to get the heading of a search result by index
    public int GetSearchResultHeading(int index)
    {
        return _reader.GetSearchResultHeading(index);
    }

    // Method to read bookmarks from the native library
    public int LoadBookmarks(string path)
    {
        // The stream is opened, read and destroyed in this order. The count is taken from the
        // native after the read, so it reflects the file just loaded.
        var fileStreamIndex = _reader.LoadFileStream(path);
        _reader.ReadBookmark(fileStreamIndex);
        _reader.DestroyStream(fileStreamIndex);

        // Return the count in the native
        return _reader.GetBookmarkCount();
    }

    // Method to save bookmarks to the native library
    public void SaveBookmarks(string path)
    {
        // The write stream is destroyed right after writing, so each save opens a new stream for
        // the path.
        var fileStreamIndex = _reader.GetNewWriteFileStream(path);
        _reader.WriteBookmarks(fileStreamIndex);
        _reader.DestroyStream(fileStreamIndex);
    }

    // Method to add a bookmark to the native library
    public bool AddBookmark(int index, int position, string text)
    {
        return _reader.AddBookmark(index, position, text);
    }

    // Method to remove a bookmark in the native library
    public bool RemoveBookmark(int index)
    {
        return _reader.RemoveBookmark(index);
    }

    // Method to get the index of a bookmark in the native library at a given position
    public int GetBookmarkAtCurrentPosition(int pos)
    {
        return _reader.GetBookmarkAtCurrentPosition(pos);
    }

    // Method to get the text of a bookmark in the native library at a given position
    public string GetBookmarkText(int index)
    {
        return _reader.GetBookmarkText(index);
    }

    // Method to get the text of a bookmark page in the native library at a given position
    public string GetBookmarkPageText(int index)
    {
        return _reader.GetBookmarkPageText(index);
    }

    // Method to get the count of the bookmarks in the native library
    public int GetBookmarkCount()
    {
        return _reader.GetBookmarkCount();
    }

    // Method to play the media element of the native library
    public bool Play()
    {
        return _reader.Play();
    }

    // Method to stop the media element of the native library
    public bool Stop()
    {
        return _reader.Stop();
    }

    // Method to check if the media element is playing or not
    public bool IsPlaying()
    {
        return _reader.IsPlaying();
    }

    // Method to set Speed
    public bool SetAudioSpeed(double speed)
    {
        return _reader.SetAudioSpeed(speed);
    }

    public void HandleLoggerInfo(HwLogInfo logInfo)
    {
        if (logInfo is null || logInfo.message is null) return;
        // Native levels map as follows: "warn" to Debug, "error" to Error, and any other value to
        // Info. Entries with no message are dropped.
        var level = logInfo.logLevel switch
        {
            "warn" => LogLevel.Debug,
            "error" => LogLevel.Error,
            _ => LogLevel.Info
        };

        OnLogging?.Invoke(this, new LoggingEventArgs(level, logInfo.message));
    }

    private void OnPositionChangedCallBack(CliPositionChangedInfo positionInfo)
    {
        // Check if the resource is already fetched
        if (!_isResourceFetched && !_isPageLoaded)
        {
            _isPageLoaded = true;
            OnLogging?.Invoke(this,
                new LoggingEventArgs(LogLevel.Debug, $"OnPositionChanged called before OnRenderResourceLoaded"));
            ResourceLoaded?.Invoke(this, new ResourceLoadedEventArgs(_resourceId)); // Try again to load resource
        }
        else
        {
            // Forwards both the relative position and the audio position as the native reported
            // them.
            OnPositionChanged?.Invoke(this,
                new PositionChangedEventArgs(positionInfo.positionRelative, positionInfo.audioPosition));
        }
    }

    private void OnResourceLoaded(string resourceId)
    {
        OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"_isResourceFetched {_isResourceFetched} / _mediaCurrentPosition {_mediaCurrentPosition}"));
        // The saved position is restored once per opened book: only for the first resource after
        // construction or CloseBook, and only when LoadBookAsync got a position above zero. That
        // resource's event is held back and its id kept; ResourceLoaded for it is raised later
        // from OnPositionChangedCallBack.
        if (_isResourceFetched && _mediaCurrentPosition > 0)
        {
            _isResourceFetched = false;
            _resourceId = resourceId;

            Task.Run(async () =>
            {
                // The navigation runs on a pool thread 500 ms later and reads
                // _mediaCurrentPosition at that moment, so a LoadBookAsync call within that window
                // changes the target.
                await Task.Delay(500);
                RelativePositionNavigateTo(_mediaCurrentPosition);
            });

            OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"Set position: {_mediaCurrentPosition}"));
        }
        else
        {
            // Marks the page as reported, so OnPositionChangedCallBack forwards position changes
            // instead of raising ResourceLoaded again.
            _isPageLoaded = true;
            // Send event of resource
            ResourceLoaded?.Invoke(this, new ResourceLoadedEventArgs(resourceId));
        }
    }

    public void OnRenderCallback(HwRenderCallback type)
    {
        // Values that RendererCallbackType does not define are logged and dropped.
        if (!Enum.IsDefined(typeof(RendererCallbackType), (int)type.callbackType))
        {
            OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"Invalid RendererCallbackType: {type.callbackType}"));
            return;
        }

        switch ((RendererCallbackType)type.callbackType)
        {
            case RendererCallbackType.OnDocumentLoaded:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"OnDocumentLoaded called"));
                // Completes the task returned by LoadBookAsync. The field is cleared first, so
                // later calls find no pending load, and a load started as the task completes keeps its own.
                Interlocked.Exchange(ref _readerTaskProcess, null)?.SetResult(OperationStatus.Success);
                DocumentLoaded?.Invoke(this, EventArgs.Empty);
                break;
            case RendererCallbackType.OnPositionChanged:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"OnPositionChanged called"));
                break;
            case RendererCallbackType.OnUSTChanged:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"OnUSTChanged called"));
                break;
            case RendererCallbackType.OnMouseLeftButtonDown:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"OnMouseLeftButtonDown called"));
                break;
            case RendererCallbackType.OnMouseLeftButtonUp:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"OnMouseLeftButtonUp called"));
                break;
            case RendererCallbackType.OnMouseRightButtonUp:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"OnMouseRightButtonUp called"));
                break;
            case RendererCallbackType.OnMouseMove:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"OnMouseMove called"));
                break;
            case RendererCallbackType.OnMouseWheel:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"OnMouseWheel called"));
                break;
            case RendererCallbackType.OnJavascriptCallback:
                OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"OnJavascriptCallback called"));
                break;
        }
    }

    private void OnJavascriptCallback(string javascriptCode)
    {
        OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, "javascriptCode" + javascriptCode));
        // Check if the resource is already fetched
        if (javascriptCode.Contains("ResourceLoaded") && _isResourceFetched)
        {
            _isResourceFetched = false;
            _resourceId = "ResourceLoaded";
            Task.Run(async () =>
            {
                await Task.Delay(500);
                RelativePositionNavigateTo(_mediaCurrentPosition);
            });

            OnLogging?.Invoke(this, new LoggingEventArgs(LogLevel.Debug, $"Set position: {_mediaCurrentPosition}"));
        }
        else
        {
            OnJavascript?.Invoke(this, new JavascriptCallbackEventArgs(javascriptCode));
        }
    }

    private void OnAudioPlaybackStateChangedCallback(bool playing)
    {
        OnAudioPlaybackStateChanged?.Invoke(this, new AudioPlaybackStateChangedEventArgs(playing));
    }
}
