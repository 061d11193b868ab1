using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;

public abstract class PresenterViewModelBase : DialogMenuViewModel
{
    protected readonly IContentService pageStore;

    protected PresenterViewModelBase(INavigationService navigationService,
        IFileManagerDialogService fileManagerDialogService,
        IContentService pageStore)
        : base(navigationService, fileManagerDialogService)
    {
        this.pageStore = pageStore;
    }

    public override void OnNavigatedFrom(NavigationContext navigationContext)
    {
        base.OnNavigatedFrom(navigationContext);
        // A missing parameter collection, or an "Item" entry of another type, leaves SelectedItem
        // unchanged. Only a LoginMenuItem is restored as the selection.
        if (navigationContext.NavigationParameters?["Item"] is LoginMenuItem item)
        {
            SelectedItem = item;
        }
    }
}
