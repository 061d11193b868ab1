/// <summary>
/// The navigation parameter keys the editor reads: a document to load, or a text to open.
/// </summary>
public static class DocumentNavigationParameter
{
    /// <summary>
    /// The key the new-document and recent-document items send their document under.
    /// </summary>
    public static readonly string DOCUMENT = ResourceStringLoader.GetString(-1811927919);

    /// <summary>
    /// Import sends its text under the document's key; the editor tells the two apart by type.
    /// </summary>
    public static readonly string TEXT = DOCUMENT;
}
