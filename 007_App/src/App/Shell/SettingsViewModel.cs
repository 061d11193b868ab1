namespace App.Shell;

using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using KeyBRF.Models;

/// <summary>
/// The settings menu of the file menu: the confirm-delete check box.
/// </summary>
public sealed class SettingsViewModel : FileManagerMenuViewModel
{
    public SettingsViewModel(INavigationService navigationService, IFileManagerDialogService dialogService, ISettingsStore settingsStore)
        : base(navigationService, dialogService)
    {
        HeaderTitle = StringResources.ResourceString14();
        SetItems([new SettingMenuItemViewModel(SettingType.ConfirmDelete, settingsStore)]);
    }
}
