using System;
using System.Text;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Parser;
using Newtonsoft.Json;

public sealed partial class HtmlDocumentWrapper : IDisposable
{
    private IDocument _document;
    private IBrowsingContext _context;
    private IElement _currentElement;
    public EntryCollection parser = new EntryCollection();
    public readonly StatisticsTracker serializer = new StatisticsTracker();
    public StringBuilder outputBuilder = new StringBuilder();
    private readonly object _syncRoot = new object();

    /// <summary>
    /// Clears parsed entries and buffered output before the document is released. SuppressFinalize
    /// keeps a finalizer from running after explicit disposal.
    /// </summary>
    public void Dispose()
    {
        parser.Clear();
        outputBuilder.Clear();
        ReleaseDocument();
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Reads a page of the book. Each element with text of its own becomes a key over that text
    /// in the page's plain text, which outputBuilder keeps, one element a line; an element that
    /// embeds a data resource (href or src) is kept as a report whose notes hold it.
    /// </summary>
    public void Load(string html)
    {
        lock (_syncRoot)
        {
            Clear();
            ReleaseDocument();
            _context = BrowsingContext.New(Configuration.Default);
            _document = _context.GetService<IHtmlParser>().ParseDocument(html ?? string.Empty);
            int index = 0;
            foreach (IElement element in _document.All)
            {
                if (element.Children.Length > 0 || string.IsNullOrWhiteSpace(element.TextContent))
                {
                    continue;
                }
                string id = string.IsNullOrEmpty(element.Id) ? index.ToString() : element.Id;
                int start = outputBuilder.Length;
                outputBuilder.Append(element.TextContent.Trim()).Append('\n');
                string resource = element.GetAttribute("href") ?? element.GetAttribute("src");
                ReadingPosition position = resource != null && resource.StartsWith("data:", StringComparison.Ordinal)
                    ? new StatusReport(new ReadingPosition()) { notes = resource }
                    : new ReadingPosition();
                position.SetItemIndex(index++);
                position.SetReference(element.GetAttribute("download") ?? id);
                position.SetPositionKeys([new PositionKey(string.Empty, id, start, outputBuilder.Length - 1)]);
                parser.Add(position);
            }
        }
    }

    public void Clear()
    {
        parser.Clear();
        outputBuilder.Clear();
        _currentElement = null;
    }

    /// <summary>
    /// Where the element with this id stands in the page's plain text, or null.
    /// </summary>
    public Range? FindRange(string id)
    {
        PositionKey key = parser.GetKeys().FirstOrDefault(item => item.GetId() == id);
        return key == null ? null : new Range(key.Start, key.End);
    }

    /// <summary>
    /// The script that selects the element with this id in the page and scrolls to it; empty
    /// when the page has no such element.
    /// </summary>
    public string BuildHighlightScript(string id)
    {
        _currentElement = _document?.GetElementById(id);
        return _currentElement == null ? string.Empty : $"var e=document.getElementById({JsonConvert.ToString(id)});if(e){{e.scrollIntoView();window.getSelection().selectAllChildren(e);}}";
    }

    /// <summary>
    /// The key of the element last highlighted, or else of the page's last element.
    /// </summary>
    public PositionKey GetCurrentKey()
    {
        return parser.GetKeys().LastOrDefault(key => _currentElement == null || key.GetId() == _currentElement.Id);
    }

    private void ReleaseDocument()
    {
        _document?.Dispose();
        _context?.Dispose();
        _document = null;
        _context = null;
    }
}
