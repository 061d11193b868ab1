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
    private readonly Magazine _magazine;

    public MagazineMenuItem(Magazine magazine, INavigationService navigationService, IFileManagerDialogService fileManagerDialogService, IDolphinBookshelfService dolphinBookshelfService)
    {
        // The title shows the name and issue count; a magazine "Weekly" with 3 issues reads
        // "Weekly - 3 boekjes".
        Title = new ReadableString($"{magazine.Name} - {magazine.Issues.Count} boekjes");
        _navigationService = navigationService;
        _fileManagerDialogService = fileManagerDialogService;
        _dolphinBookshelfService = dolphinBookshelfService;
        _magazine = magazine;
    }

    public override void TriggerItem()
    {
        // The detail view gets the magazine under the key "Magazine", with
        // "inBookshelfManagement" set to true.
        _navigationService.NavigateTo(typeof(MagazineDetailViewModel), new NavigationParameters { { "Magazine", _magazine }, { "inBookshelfManagement", true } });
    }
}
