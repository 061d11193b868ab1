using CommonLib.Models;
using CommonLib.ViewModels;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

/// <summary>
/// Menu item for a single bookshelf
/// </summary>
public sealed class MagazineMenuItem : AbstractBaseMenuItemViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IFileManagerDialogService _fileManagerDialogService;
    private readonly IDolphinBookshelfService _dolphinBookshelfService;
    private readonly Magazine _bookshelf;

    public MagazineMenuItem(Magazine bookshelf, INavigationService navigationService, IFileManagerDialogService fileManagerDialogService, IDolphinBookshelfService dolphinBookshelfService)
    {
        // The title shows the name and issue count; a magazine "Weekly" with 3 issues reads
        // "Weekly - 3 boekjes".
        Title = new ReadableString($"{bookshelf.Name} - {bookshelf.Issues.Count} boekjes");
        _navigationService = navigationService;
        _fileManagerDialogService = fileManagerDialogService;
        _dolphinBookshelfService = dolphinBookshelfService;
        _bookshelf = bookshelf;
    }

    public override void TriggerItem()
    {
        // The detail view gets the magazine under the key "bookshelf", with
        // "inBookshelfManagement" set to true.
        _navigationService.NavigateTo(typeof(MagazineDetailViewModel), new NavigationParameters { { "Magazine", _bookshelf }, { "inBookshelfManagement", true } });
    }
}
