using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;

public abstract class PresenterViewModelBase : DialogMenuViewModel
{
    protected readonly IContentService contentService;

    protected PresenterViewModelBase(INavigationService navigationService,
        IFileManagerDialogService fileManagerDialogService,
        IContentService contentService)
        : base(navigationService, fileManagerDialogService)
    {
        this.contentService = contentService;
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
