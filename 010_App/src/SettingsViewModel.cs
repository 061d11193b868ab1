using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;

public sealed class SettingsViewModel : DialogMenuViewModel
{
	public SettingsViewModel(INavigationService navigationService, IFileManagerDialogService fileManagerDialogService)
		: base(navigationService, fileManagerDialogService)
	{
		HeaderTitle = CommonLib.Resources.strings.Settings;
	}

	public override void OnNavigatedTo(NavigationContext navigationContext)
	{
		base.OnNavigatedTo(navigationContext);
		// The menu is rebuilt on every navigation to this view, so it always holds exactly one
		// entry, the preferences item.
		var menuItems = new SingleItemList<AbstractBaseMenuItemViewModel>(
			new PreferencesMenuItem(_navigationService)
		);
		SetItems(menuItems);
	}
}
