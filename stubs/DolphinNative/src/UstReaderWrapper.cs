// Stand-in for DolphinNative.UstReaderWrapper, the book reader (renderer) of the C++/CLI DolphinNative assembly. It
// reads a book as plain text: a form feed starts a new page (labelled 1, 2, ...), and '#' at the start of a line or of
// a page begins a heading, one '#' per level. Positions are character offsets in that text. It raises the renderer,
// resource and position callbacks the reader service waits for; it has no audio and no script engine.
using System.Text;
using System.Text.RegularExpressions;

namespace DolphinNative;

public class UstReaderWrapper
{
    // The numbers of the renderer callback and of the navigation modes, as the wrapper's enums (Core.Models.Enums)
    // read them.
    private const int OnDocumentLoaded = 10;
    private const int ModePage = 11, ModeHeadingLevel1 = 12, ModeHeadingLevel3 = 14, ModeBookmark = 17;

    private bool _initialized;
    private string _text;
    private int _offset;
    private readonly List<int> _pageStarts = new();
    private readonly List<(int Start, CliHeadingInformation Info)> _headings = new();
    private readonly List<(int Offset, string Text)> _bookmarks = new();
    private readonly List<(int Offset, string Text)> _searchResults = new();
    private readonly Dictionary<uint, Stream> _streams = new();
    private uint _nextStreamId = 1;
    private Action<HwRenderCallback> _render;
    private Action<string> _loadResource;
    private Action<CliPositionChangedInfo> _positionChanged;
    private Action<HwLogInfo> _log;

    public void initializeUstReader(string name, string username, string password, bool screenReaderRunning) => _initialized = true;

    /// <summary>Nothing is drawn, so the colours are not kept.</summary>
    public void setTheme(string textColor, string backgroundColor, string sentenceHighlightColor, string wordHighlightColor, string textHighlightColor)
    {
    }

    public void setRenderCallback(Action<HwRenderCallback> render) => _render = render;

    public void setLoadResourceCallback(Action<string> loadResource) => _loadResource = loadResource;

    public void setOnPositionChangedCallback(Action<CliPositionChangedInfo> positionChanged) => _positionChanged = positionChanged;

    public void setLoggerInfoActions(Action<HwLogInfo> log) => _log = log;

    /// <summary>There is no script engine, so no script calls back.</summary>
    public void setJavascriptCallback(Action<string> javascript)
    {
    }

    public void evaluateJavascript(string javascript)
    {
    }

    /// <summary>There is no audio, so its state never changes.</summary>
    public void setOnAudioPlaybackStateChangedCallback(Action<bool> audioPlaybackStateChanged)
    {
    }

    public bool play() => false;

    public bool stop() => true;

    public bool isPlaying() => false;

    public bool setAudioSpeed(double rate) => rate > 0;

    public bool loadBook(string path, string positionMemento, bool playOnLoad)
    {
        if (!_initialized || !File.Exists(path))
        {
            _log?.Invoke(new HwLogInfo { logLevel = "error", message = "Cannot load " + path });
            return false;
        }
        closeBook();
        _text = File.ReadAllText(path);
        _pageStarts.Add(0);
        for (int i = _text.IndexOf('\f'); i >= 0; i = _text.IndexOf('\f', i + 1))
            _pageStarts.Add(i + 1);
        foreach (Match line in Regex.Matches(_text, @"(?:^|\f)(#+)[ \t]*([^\r\n\f]*)", RegexOptions.Multiline))
            _headings.Add((line.Groups[1].Index, new CliHeadingInformation
            {
                position = _headings.Count,
                name = line.Groups[2].Value.TrimEnd(),
                level = line.Groups[1].Length,
                relativePosition = Relative(line.Groups[1].Index),
            }));
        MoveTo(0);
        _render?.Invoke(new HwRenderCallback { callbackType = OnDocumentLoaded });
        return true;
    }

    public void closeBook()
    {
        _text = null;
        _offset = 0;
        _pageStarts.Clear();
        _headings.Clear();
        _bookmarks.Clear();
        _searchResults.Clear();
    }

    public CliBookInformation getBookInfo() => _text == null ? null : new CliBookInformation
    {
        pageCount = (uint)_pageStarts.Count,
        headingCount = (uint)_headings.Count,
        pages = _pageStarts.Select((start, i) => new CliPageInformation
        {
            position = i,
            text = (i + 1).ToString(),
            relativePosition = Relative(start),
        }).ToList(),
        tableOfContents = _headings.Select(h => h.Info).ToList(),
    };

    public CliBookPositionInfo getBookPositionInfo() => _text == null ? null : new CliBookPositionInfo
    {
        currentPage = PageAt(_offset),
        currentHeading = (uint)Math.Max(0, HeadingAt(_offset)),
        relativePosition = Relative(_offset),
        audioPosition = -1,
    };

    public double getRelativePosition() => _text == null ? 0 : Relative(_offset);

    public bool relativePositionNavigateTo(double position) =>
        _text != null && position >= 0 && position <= 1 && MoveTo((int)(position * _text.Length));

    public bool goToBeginningOfBook() => _text != null && MoveTo(0);

    public bool goToEndOfBook() => _text != null && MoveTo(_text.Length);

    public bool pagesNavigateTo(int page) => page >= 0 && page < _pageStarts.Count && MoveTo(_pageStarts[page]);

    public bool headingsNavigateTo(int heading) => heading >= 0 && heading < _headings.Count && MoveTo(_headings[heading].Start);

    /// <summary>Moves to the next (or previous) heading of the given level or higher; level 0 takes any heading.</summary>
    public bool navigateHeading(bool next, int level)
    {
        var candidates = _headings.Where(h => level <= 0 || h.Info.level <= level);
        var target = next
            ? candidates.Where(h => h.Start > _offset).Select(h => (int?)h.Start).FirstOrDefault()
            : candidates.Where(h => h.Start < _offset).Select(h => (int?)h.Start).LastOrDefault();
        return target != null && MoveTo(target.Value);
    }

    /// <summary>Moves by page, by heading level or by bookmark; the other modes need a renderer this is not.</summary>
    public bool navigationOfMode(int mode, bool next)
    {
        if (_text == null)
            return false;
        if (mode == ModePage)
            return pagesNavigateTo(PageAt(_offset) + (next ? 1 : -1));
        if (mode >= ModeHeadingLevel1 && mode <= ModeHeadingLevel3)
            return navigateHeading(next, mode - ModeHeadingLevel1 + 1);
        if (mode == ModeBookmark)
        {
            var target = next
                ? _bookmarks.Where(b => b.Offset > _offset).Select(b => (int?)b.Offset).Min()
                : _bookmarks.Where(b => b.Offset < _offset).Select(b => (int?)b.Offset).Max();
            return target != null && MoveTo(target.Value);
        }
        return false;
    }

    /// <summary>Finds every match of the pattern, case ignored; each result's text is the line it is on.</summary>
    public bool searchIgnoreCase(string regex)
    {
        _searchResults.Clear();
        if (_text == null)
            return false;
        try
        {
            foreach (Match match in Regex.Matches(_text, regex, RegexOptions.IgnoreCase))
                _searchResults.Add((match.Index, LineAt(match.Index)));
        }
        catch (ArgumentException)
        {
            return false;
        }
        return _searchResults.Count > 0;
    }

    public uint getSearchResultsCount() => (uint)_searchResults.Count;

    public bool navigateToSearchResult(int id) => IsIndex(id, _searchResults.Count) && MoveTo(_searchResults[id].Offset);

    public uint getSearchResultPage(int id) => IsIndex(id, _searchResults.Count) ? (uint)PageAt(_searchResults[id].Offset) : 0;

    public string getSearchResultText(int id) => IsIndex(id, _searchResults.Count) ? _searchResults[id].Text : string.Empty;

    public int getSearchResultHeading(int id) => IsIndex(id, _searchResults.Count) ? HeadingAt(_searchResults[id].Offset) : -1;

    /// <summary>A bookmark sits at an offset from the start of a heading (heading 0 is the book's start when it has
    /// none); there is one bookmark at most at a place. Bookmarks are numbered in the order they were added.</summary>
    public bool addBookmark(int headingIndex, int offset, string text)
    {
        var start = HeadingStart(headingIndex);
        if (_text == null || start == null || start + offset < 0 || start + offset > _text.Length
            || _bookmarks.Any(b => b.Offset == start + offset))
            return false;
        _bookmarks.Add((start.Value + offset, text ?? string.Empty));
        return true;
    }

    public bool removeBookmark(int id)
    {
        if (!IsIndex(id, _bookmarks.Count))
            return false;
        _bookmarks.RemoveAt(id);
        return true;
    }

    public int getBookmarkAtCurrentPosition(int currentOffset)
    {
        var start = HeadingStart(Math.Max(0, HeadingAt(_offset)));
        return start == null ? -1 : _bookmarks.FindIndex(b => b.Offset == start + currentOffset);
    }

    public string getBookmarkText(int id) => IsIndex(id, _bookmarks.Count) ? _bookmarks[id].Text : string.Empty;

    public string getBookmarkPageText(int id) => IsIndex(id, _bookmarks.Count) ? (PageAt(_bookmarks[id].Offset) + 1).ToString() : string.Empty;

    public int getBookmarkCount() => _bookmarks.Count;

    public bool navigateToBookmark(int id) => IsIndex(id, _bookmarks.Count) && MoveTo(_bookmarks[id].Offset);

    public uint getNewReadStream() => Keep(new MemoryStream());

    public uint loadFileStream(string path) => File.Exists(path) ? Keep(File.OpenRead(path)) : 0;

    public uint newWriteFileStream(string path)
    {
        try
        {
            return Keep(File.Create(path));
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            _log?.Invoke(new HwLogInfo { logLevel = "error", message = e.Message });
            return 0;
        }
    }

    public bool destroyStream(uint streamId)
    {
        if (!_streams.Remove(streamId, out var stream))
            return false;
        stream.Dispose();
        return true;
    }

    /// <summary>Replaces the bookmarks with those of the stream: one a line, the offset, a tab and the text (escaped).</summary>
    public bool readBookmark(uint streamId)
    {
        if (!_streams.TryGetValue(streamId, out var stream) || !stream.CanRead)
            return false;
        using var reader = new StreamReader(stream, Encoding.UTF8, false, 1024, leaveOpen: true);
        _bookmarks.Clear();
        for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
        {
            var parts = line.Split('\t', 2);
            if (parts.Length == 2 && int.TryParse(parts[0], out var offset))
                _bookmarks.Add((offset, Uri.UnescapeDataString(parts[1])));
        }
        return true;
    }

    public bool writeBookmark(uint streamId)
    {
        if (!_streams.TryGetValue(streamId, out var stream) || !stream.CanWrite)
            return false;
        using var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, leaveOpen: true);
        foreach (var (offset, text) in _bookmarks)
            writer.WriteLine(offset + "\t" + Uri.EscapeDataString(text));
        return true;
    }

    private bool MoveTo(int offset)
    {
        _offset = offset;
        var page = PageAt(offset);
        var end = page + 1 < _pageStarts.Count ? _pageStarts[page + 1] - 1 : _text.Length;
        _loadResource?.Invoke(_text[_pageStarts[page]..end]);
        _positionChanged?.Invoke(new CliPositionChangedInfo { positionRelative = Relative(offset), audioPosition = -1 });
        return true;
    }

    private uint Keep(Stream stream)
    {
        _streams[_nextStreamId] = stream;
        return _nextStreamId++;
    }

    private double Relative(int offset) => _text.Length == 0 ? 0 : (double)offset / _text.Length;

    private int PageAt(int offset) => _pageStarts.FindLastIndex(start => start <= offset);

    private int HeadingAt(int offset) => _headings.FindLastIndex(h => h.Start <= offset);

    private int? HeadingStart(int index) =>
        IsIndex(index, _headings.Count) ? _headings[index].Start : index == 0 ? 0 : null;

    private string LineAt(int offset)
    {
        var start = offset == 0 ? 0 : _text.LastIndexOf('\n', offset - 1) + 1;
        var end = _text.IndexOf('\n', offset);
        return _text[start..(end < 0 ? _text.Length : end)].Trim();
    }

    private static bool IsIndex(int index, int count) => index >= 0 && index < count;
}
