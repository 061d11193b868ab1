/*
 * Fills the page, on navigation, with one FolderMenuItem per child of the ShellItem passed as a
 * navigation parameter.
 */
using System.Linq;

using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;

namespace PowerMenu;

public sealed class MenuPageViewModel : PinnedAppsViewModel
{
    public MenuPageViewModel(IRepositoryItemStore store, INavigationService navigationService, IDialogService dialogService)
        : base(store, navigationService, dialogService, false)
    {
    }

    public override void OnNavigatedTo(NavigationContext context)
    {
        // Missing parameters or a value that is not a ShellItem yield null, so the existing items
        // stay unchanged.
        var item = context.NavigationParameters?[ResourceStringLoader.GetString(668609386)] as ShellItem;
        if (item != null && item.HasChildren())
        {
            SetItems(item.Children.Select(CreateMenuItem), null);
        }
    }

    private FolderMenuItem CreateMenuItem(ShellItem child)
    {
        return new FolderMenuItem(child, host, true);
    }
}
