using App.Bookshelf;

/// <summary>
/// Context menu handler for a reader. It adds nothing to its base.
/// </summary>
internal sealed class ErrorMenuItemViewModel : ContextMenuHandlerBase
{
    public ErrorMenuItemViewModel(BookReaderViewModel owner) : base(owner)
    {
    }
}
