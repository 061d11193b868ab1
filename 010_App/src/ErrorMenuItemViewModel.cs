using App.Bookshelf;

/// <summary>
/// Context menu handler for a reader. It adds nothing to its base.
/// </summary>
internal sealed class ErrorMenuItemViewModel : ContextMenuHandlerBase
{
    public ErrorMenuItemViewModel(BookReaderViewModel owner) : base(owner)
    {
    }

    /// <summary>
    /// A book that failed to load offers no entries.
    /// </summary>
    public override void Initialize()
    {
    }
}
