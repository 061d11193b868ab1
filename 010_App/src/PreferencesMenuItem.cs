using CommonLib.Models;
using CommonLib.ViewModels;
using CommonLib.Services.Interfaces;
using App.Bookshelf;

/// <summary>
/// Menu item that opens the format menu
/// </summary>
public sealed class PreferencesMenuItem : AbstractBaseMenuItemViewModel
{
    private readonly INavigationService _navigationService;

    public PreferencesMenuItem(INavigationService navigationService)
    {
        _navigationService = navigationService;
        Title = new ReadableString(UiStrings.FILE_MANAGER_MENUITEM_TITLE_BOOKS);
    }

    public override void TriggerItem()
    {
        _navigationService.NavigateTo(typeof(FormatMenuViewModel));
    }
}
