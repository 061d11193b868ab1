/*
 * Builds a context menu of six book navigation commands, each of which forwards one
 * BookNavigationType value to the base class's host through NavigateBookAsync. The handlers are
 * async void, so a menu click starts the navigation and returns without waiting for it to finish.
 */
using App.Bookshelf;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
///     书籍导航菜单
/// </summary>
internal sealed class BookNavigationViewModel : ContextMenuHandlerBase
{
    public BookNavigationViewModel(BookReaderViewModel reader) : base(reader)
    {
    }

    public async void NavigateToSpecifiedPage()
    {
        await host.NavigateBookAsync(BookNavigationType.SpecifiedPage);
    }

    public async void NavigateToCurrentPosition()
    {
        await host.NavigateBookAsync(BookNavigationType.CurPos);
    }

    public async void NavigateToNext()
    {
        await host.NavigateBookAsync(BookNavigationType.Next);
    }

    public async void NavigateToCurrentTitle()
    {
        await host.NavigateBookAsync(BookNavigationType.CurTitle);
    }

    public async void NavigateToLast()
    {
        await host.NavigateBookAsync(BookNavigationType.Last);
    }

    public async void NavigateToCurrentPage()
    {
        await host.NavigateBookAsync(BookNavigationType.CurPage);
    }

    public override void Initialize()
    {
        // Labels are read from UiStrings when Initialize runs, and each is paired with the handler
        // that sends its matching navigation type.
        AddItem(UiStrings.GoToPage(), NavigateToSpecifiedPage);
        AddItem(UiStrings.CurrentPositionLabel(), NavigateToCurrentPosition);
        AddItem(UiStrings.NextLabel(), NavigateToNext);
        AddItem(UiStrings.CurrentTitleLabel(), NavigateToCurrentTitle);
        AddItem(UiStrings.LastLabel(), NavigateToLast);
        AddItem(UiStrings.CurrentPageLabel(), NavigateToCurrentPage);
    }
}
