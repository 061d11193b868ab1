using System;
using System.Text;
using AngleSharp;
using AngleSharp.Dom;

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
}
