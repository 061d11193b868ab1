/*
 * A menu entry titled with the localized settings string; triggering it sends a new
 * SettingsViewModel page into the main region through the navigation service.
 */
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;

/// <summary>
/// Menu entry that opens the settings page
/// </summary>
public sealed class SettingsMenuItem : AbstractBaseMenuItemViewModel
{
    private readonly INavigationService _navigation;

    public SettingsMenuItem(INavigationService navigation)
    {
        _navigation = navigation;
        Title = (ReadableString)strings.Settings;
    }

    public override void TriggerItem()
    {
        // Passes null for both the parameters and the callback, so the settings page opens with no
        // context.
        _navigation.NavigateTo(typeof(SettingsViewModel), null, null, NavigationType.NEW, RegionType.Main);
    }
}
