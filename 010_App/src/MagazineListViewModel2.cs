/*
 * Loads the magazines of one bookshelf category and shows each one as a subscription item. When
 * the page is navigated to, the category passed under CurrentLibrary sets the header title. A
 * please-wait dialog then runs the fetch, which clears the list, queries the bookshelf service
 * with the category's filter URL and filter, and passes the results to SetItems.
 */
using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

/// <summary>
///     电子杂志列表
/// </summary>
public sealed class MagazineListViewModel2(
    INavigationService navigationService,
    IDolphinBookshelfService api,
    IFileManagerDialogService fileManagerDialogService)
    : DialogMenuViewModel(navigationService, fileManagerDialogService)
{
    private readonly IDolphinBookshelfService _dolphinApi = api;

    public CategoryEntry SelectedShelf;

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);

        // If the parameter is missing or is not a CategoryEntry, SelectedShelf keeps whatever
        // value it already held.
        if (navigationContext.NavigationParameters?[DolphinPageNavigationParams.CurrentLibrary] is
            CategoryEntry curLibraryParam)
            SelectedShelf = curLibraryParam;

        HeaderTitle = SelectedShelf != null ? SelectedShelf.Title : string.Empty;
        DialogService.ShowPleaseWaitDialog(UiStrings.LoadingWithEllipsis, GetMagazineDataAsync);
    }

    private async Task GetMagazineDataAsync()
    {
        // The list is cleared before the guard, so a shelf without a BookshelfSetting, or a failed
        // call, leaves the list empty.
        _listItems.Clear();
        if (SelectedShelf is { BookshelfSetting: not null })
            try
            {
                var magazines = await _dolphinApi.GetAllMagazinesAsync(SelectedShelf.GetFilterUrl(),
                    SelectedShelf.BookshelfSetting.Filter);
                HandleData(magazines);
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the list stays empty after a
                // failure.
                NLogger.Error("GetMagazineDataAsync", e, DefaultLogTag);
            }
    }

    private const string DefaultLogTag = nameof(MagazineListViewModel2);

    /// <summary>
    /// The shelf's magazines, each an entry to subscribe to it or not.
    /// </summary>
    private void HandleData(System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Magazine> magazines)
    {
        // Each magazine is given the dialog service and API, so its item can act on the
        // subscription itself.
        SetItems(magazines.Select(magazine => new MagazineSubscriptionItem(magazine, DialogService, _dolphinApi)));
    }
}
