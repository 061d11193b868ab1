/*
 * Main bookshelf menu. Each time the page is shown, it replaces its items with five entries: the
 * publication and audio libraries, local books, local magazines and file import. It then queues a
 * log-out of every content provider on the dispatcher.
 */
using App.Bookshelf;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

public sealed class BookshelfPageViewModel : DialogMenuViewModel
{
    private readonly IDolphinBookshelfService _bookshelfService;

    /// <summary>
    /// CTOR
    /// </summary>
    public BookshelfPageViewModel(
        INavigationService navigationService,
        IDolphinBookshelfService bookshelfService,
        IFileManagerDialogService fileManagerDialogService)
        : base(navigationService, fileManagerDialogService)
    {
        _bookshelfService = bookshelfService;
        HeaderTitle = UiStrings.main_menu_bookshelf;
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        // The libraries to browse, the books and magazines on this machine, and the import.
        SetItems([
            new LibraryMenuItemViewModel(ContentLibraryType.Publication, _navigationService, _bookshelfService),
            new LibraryMenuItemViewModel(ContentLibraryType.Audio, _navigationService, _bookshelfService),
            new ContentLibraryMenuItemViewModel(_navigationService, ContentLibraryType.Book),
            new ContentLibraryMenuItemViewModel(_navigationService, ContentLibraryType.MAGAZINE),
            new FileImportMenuItem(_navigationService, DialogService, _bookshelfService)
        ]);

        // Queued at Loaded priority, so the log-out runs after higher-priority dispatcher work
        // such as rendering, not inside OnNavigatedTo itself.
        DispatcherHelper.Dispatcher.InvokeAsync(_bookshelfService.LogOutAllContentProviders, System.Windows.Threading.DispatcherPriority.Loaded);
    }
}
