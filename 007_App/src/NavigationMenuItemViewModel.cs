using App.Shell;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;


/// <summary>
/// Holds the view model to handle the menu item.
/// </summary>
public sealed class NavigationMenuItemViewModel : AbstractBaseMenuItemViewModel
{
    private readonly INavigationService _NavigationService;

    /// <summary>
    /// Initializes an instance of <see cref="NavigationMenuItemViewModel"/> class.
    /// </summary>
    public NavigationMenuItemViewModel(INavigationService iNavigationService)
    {
        _NavigationService = iNavigationService;
        // The title is set only here; this class never changes it later.
        Title = new ReadableString(StringResources.ResourceString14());
    }

    /// <summary>
    /// Triggers the action implemented by this menu item.
    /// </summary>
    public override void TriggerItem()
    {
        // Navigates to the settings screen in the main region as a back navigation, with null for
        // both arguments between the type and the navigation kind.
        _NavigationService.NavigateTo(typeof(SettingsViewModel), null, null, NavigationType.Back, RegionType.Main);
    }
}
