public sealed class NavigationMenuItem: CommonLib.ViewModels.AbstractBaseMenuItemViewModel
{
    private readonly CommonLib.Services.Interfaces.INavigationService navigationService;

    public NavigationMenuItem(CommonLib.Services.Interfaces.INavigationService navigationService)
    {
        this.navigationService = navigationService;
        base.Title = new CommonLib.Models.ReadableString(global::App.Bookshelf.UiStrings.BookshelfTitle);
    }

    public override void TriggerItem()
    {
        navigationService.NavigateTo(typeof(BookshelfPageViewModel), null, null, CommonLib.Models.NavigationType.NEW, CommonLib.Models.Navigations.Regions.RegionType.Main);
    }
}
