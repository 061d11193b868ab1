/*
 * Builds a context menu of book navigation commands for a book reader view model. Each handler
 * forwards to the host: most call NavigateBookAsync with one navigation kind, and the text and
 * audio switch calls OpenAndFocusBookAsync. Initialize registers the seven entries with their
 * labels in the order the calls appear.
 */
using App.Bookshelf;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

internal sealed class BookNavigationCommands : ContextMenuHandlerBase
{
    public BookNavigationCommands(BookReaderViewModel host) : base(host)
    {
    }

    /// <summary>
    /// Each handler below awaits a single host call; only the navigation kind passed differs.
    /// </summary>
    private async void GoToBeginning()
    {
        await host.NavigateBookAsync(BookNavigationType.GoToBeginning);
    }

    private async void GoToPage()
    {
        await host.NavigateBookAsync(BookNavigationType.GoToPage);
    }

    private async void OpenAndFocusBook()
    {
        await host.OpenAndFocusBookAsync();
    }

    private async void GoToPercentage()
    {
        await host.NavigateBookAsync(BookNavigationType.GoToPercentage);
    }

    private async void GoToEnd()
    {
        await host.NavigateBookAsync(BookNavigationType.GoToEnd);
    }

    private async void GoToHeading()
    {
        await host.NavigateBookAsync(BookNavigationType.GoToHeading);
    }

    private async void GoToBookmark()
    {
        await host.NavigateBookAsync(BookNavigationType.GoToBookmark);
    }

    /// <summary>
    /// Each label is paired with its handler in the same call, so adding or reordering entries must
    /// keep those pairs matched.
    /// </summary>
    public override void Initialize()
    {
        AddItem(UiStrings.GoToBeginningLabel(), GoToBeginning);
        AddItem(UiStrings.GoToPage(), GoToPage);
        AddItem(UiStrings.GoToPercentageLabel(), GoToPercentage);
        AddItem(UiStrings.GoToEndLabel(), GoToEnd);
        AddItem(UiStrings.GoToHeadingLabel(), GoToHeading);
        AddItem(UiStrings.GoToBookmarkLabel(), GoToBookmark);
        AddItem(UiStrings.SwitchTextAndAudioLabel(), OpenAndFocusBook);
    }
}
