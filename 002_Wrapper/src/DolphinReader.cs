/*
 * Puts one native reader object behind the IDolphinReaderWrapper interface, and every public
 * method except the empty constructor forwards to the same UstReaderWrapper instance.
 * InitializeUstReader must run first. It checks DolphinSdk.IsValid, hands the SDK name,
 * credentials and screen-reader flag to the native reader, then applies the theme colours. After
 * that a book is loaded, and the navigation, search, bookmark, stream, playback and callback
 * methods all act on that shared reader. Only a few members change anything on the way through:
 * LoadBook filters the position memento, some results and enums are cast to int, and the two
 * heading directions share one native call.
 */
using DolphinNative;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Wrappers;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using System;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

internal sealed class DolphinReader : IDolphinReaderWrapper
{
    /// <summary>
    /// The single native reader that all methods share. It is created with this object and never
    /// replaced, so the loaded book, bookmarks and callbacks all live in it.
    /// </summary>
    private readonly UstReaderWrapper _ustReader = new();

    public DolphinReader()
    {
    }

    public void InitializeUstReader(ReaderTheme readerTheme)
    {
        // This guard runs before any native call, so a bad SDK setup throws here instead of
        // handing invalid credentials to the native reader.
        if (!DolphinSdk.IsValid()) {
            throw new InvalidOperationException("errNotInitializedCorrectly : Error: check the credentials of your Dolphin SDK project.");
        }
        _ustReader.initializeUstReader(DolphinSdk.Name, DolphinSdk.Username, DolphinSdk.Password, DolphinSdk.ScreenReaderRunning);
        // The theme is set only after initialization. The five colours go in this order: text,
        // background, sentence highlight, word highlight and text highlight.
        _ustReader.setTheme(readerTheme.TextColor, readerTheme.BackgroundColor, readerTheme.SentenceHighlightColor, readerTheme.WordHighlightColor, readerTheme.TextHighlightColor);
    }

    public bool LoadBook(string path, string positionMemento, bool playOnLoad = true)
    {
        // Only a memento starting with "CfiPositionMemento", in any letter case, is passed on. For
        // example, "cfiPositionMemento:abc" is kept as given, while "page:12" is replaced with an
        // empty string. A null memento throws here, because StartsWith is called on it.
        if (!positionMemento.StartsWith("CfiPositionMemento", System.StringComparison.OrdinalIgnoreCase))
        {
            positionMemento = string.Empty;
        }
        return _ustReader.loadBook(path, positionMemento, playOnLoad);
    }

    public CliBookInformation GetBookInformation()
    {
        return _ustReader.getBookInfo();
    }

    public CliBookPositionInfo GetBookPositionInfo()
    {
        return _ustReader.getBookPositionInfo();
    }

    public void CloseBook()
    {
        _ustReader.closeBook();
    }

    public double GetRelativePosition()
    {
        return _ustReader.getRelativePosition();
    }

    public void EvaluateJavascript(string js)
    {
        _ustReader.evaluateJavascript(js);
    }

    /// <summary>
    /// The callback setters pass each delegate on unchanged. This class does no null check and does
    /// no wrapping.
    /// </summary>
    public void SetJavascriptCallback(Action<string> javascriptCallback)
    {
        _ustReader.setJavascriptCallback(javascriptCallback);
    }

    public void SetLoadResourceCallback(Action<string> loadResourceCallback)
    {
        _ustReader.setLoadResourceCallback(loadResourceCallback);
    }

    public void SetLoggerInfoActions(Action<HwLogInfo> loggerActions)
    {
        _ustReader.setLoggerInfoActions(loggerActions);
    }


    public void SetRenderCallback(Action<HwRenderCallback> renderCallback)
    {
        _ustReader.setRenderCallback(renderCallback);
    }

    public void SetOnPositionChangedCallBack(Action<CliPositionChangedInfo> onPositionChanged)
    {
        _ustReader.setOnPositionChangedCallback(onPositionChanged);
    }

    public void SetOnAudioPlaybackStateChangedCallback(Action<bool> onAudioPlaybackStateChanged)
    {
        _ustReader.setOnAudioPlaybackStateChangedCallback(onAudioPlaybackStateChanged);
    }

    public bool RelativePositionNavigateTo(double positionRelativeValue)
    {
        return _ustReader.relativePositionNavigateTo(positionRelativeValue);
    }

    public bool GoToBeginningOfBook()
    {
        return _ustReader.goToBeginningOfBook();
    }

    public bool GoToEndOfBook()
    {
        return _ustReader.goToEndOfBook();
    }

    public bool PagesNavigateTo(int pageNumberToGo)
    {
        return _ustReader.pagesNavigateTo(pageNumberToGo);
    }

    public bool HeadingsNavigateTo(int headingNumberToGo)
    {
        return _ustReader.headingsNavigateTo(headingNumberToGo);
    }

    public bool NavigateNextHeading(int offsetLength)
    {
        // Next and previous share one native call. The direction is true for next and false for
        // previous, and offsetLength is forwarded unchanged.
        return _ustReader.navigateHeading(true, offsetLength);
    }

    public bool NavigatePreviousHeading(int offsetLength)
    {
        return _ustReader.navigateHeading(false, offsetLength);
    }

    public bool NavigateToBookmark(int bookmarkID)
    {
        return _ustReader.navigateToBookmark(bookmarkID);
    }

    public bool NavigationOfMode(ReaderNavigationMode navigationMode, bool next)
    {
        // The enum is passed as its underlying integer value, so its member values must match what
        // the native reader expects.
        return _ustReader.navigationOfMode((int)navigationMode, next);
    }

    public bool SearchIgnoreCase(string regex)
    {
        return _ustReader.searchIgnoreCase(regex);
    }

    public bool NavigateToSearchResult(int id)
    {
        return _ustReader.navigateToSearchResult(id);
    }

    public int GetSearchResultsCount()
    {
        // The native count is cast to int before it is returned, and the same cast is used for the
        // result page below.
        return (int)_ustReader.getSearchResultsCount();
    }

    public int GetSearchResultPage(int id)
    {
        return (int)_ustReader.getSearchResultPage(id);
    }

    public string GetSearchResultText(int id)
    {
        return _ustReader.getSearchResultText(id);
    }

    public int GetSearchResultHeading(int id)
    {
        return _ustReader.getSearchResultHeading(id);
    }

    public bool AddBookmark(int headingIndex, int offset, string text)
    {
        return _ustReader.addBookmark(headingIndex, offset, text);
    }

    public bool RemoveBookmark(int bookmarkId)
    {
        return _ustReader.removeBookmark(bookmarkId);
    }

    public int GetBookmarkAtCurrentPosition(int currentOffset)
    {
        return _ustReader.getBookmarkAtCurrentPosition(currentOffset);
    }

    public string GetBookmarkText(int bookmarkId)
    {
        return _ustReader.getBookmarkText(bookmarkId);
    }

    public string GetBookmarkPageText(int bookmarkId)
    {
        return _ustReader.getBookmarkPageText(bookmarkId);
    }

    public int GetBookmarkCount()
    {
        return _ustReader.getBookmarkCount();
    }

    /// <summary>
    /// Bookmark reading and writing work on uint stream handles, the same type that the stream
    /// methods below return and that DestroyStream accepts.
    /// </summary>
    public bool ReadBookmark(uint streamId)
    {
        return _ustReader.readBookmark(streamId);
    }

    /// <summary>
    /// The plural public name forwards to the singular native writeBookmark.
    /// </summary>
    public bool WriteBookmarks(uint streamId)
    {
        return _ustReader.writeBookmark(streamId);
    }

    public uint GetNewReadStream()
    {
        return _ustReader.getNewReadStream();
    }

    public uint LoadFileStream(string filePath)
    {
        return _ustReader.loadFileStream(filePath);
    }

    public bool DestroyStream(uint streamId)
    {
        return _ustReader.destroyStream(streamId);
    }

    public uint GetNewWriteFileStream(string path)
    {
        return _ustReader.newWriteFileStream(path);
    }

    public bool Play()
    {
        return _ustReader.play();
    }

    public bool Stop()
    {
        return _ustReader.stop();
    }

    public bool IsPlaying()
    {
        return _ustReader.isPlaying();
    }

    /// <summary>
    /// The rate is forwarded with no range check in this class, and the native boolean result is
    /// returned as it is.
    /// </summary>
    public bool SetAudioSpeed(double rate)
    {
        return _ustReader.setAudioSpeed(rate);
    }

}
