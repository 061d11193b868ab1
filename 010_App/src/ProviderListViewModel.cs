public sealed class ProviderListViewModel: PresenterViewModelBase
{
    public ProviderListViewModel(CommonLib.Services.Interfaces.INavigationService navigationService, FileManagerLib.Services.Interface.IFileManagerDialogService dialogService, IContentService contentService): base(navigationService, dialogService, contentService)
    {
        HeaderTitle = global::App.Bookshelf.UiStrings.ProvidersTitle;
    }

    public override void OnNavigatedTo(CommonLib.Models.NavigationContext context)
    {
        base.OnNavigatedTo(context);
        // Queued at Background priority so loading starts after higher-priority dispatcher work;
        // the returned task is dropped, so the try/catch in LoadProvidersAsync is the only error
        // handling.
        CommonLib.Helpers.DispatcherHelper.Dispatcher.InvokeAsync(new global::System.Action(() => LoadProvidersAsync()), global::System.Windows.Threading.DispatcherPriority.Background);
    }

    private async global::System.Threading.Tasks.Task LoadProvidersAsync()
    {
        try
        {
            ShowProviders(contentService.GetProviders(), Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ContentProviderType.typeBooks);
        }
        catch (global::System.Exception ex)
        {
            Zaltaria.NLogger.NLogger.Error(StringDecoder.Decode(21329677), ex, StringDecoder.Decode(21329874), 42);
        }
    }

    /// <summary>
    /// The providers of this kind, each an entry to sign in to it.
    /// </summary>
    private void ShowProviders(global::System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider> providers, Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ContentProviderType type)
    {
        SetItems(global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Select(global::System.Linq.Enumerable.Where(providers, provider => (Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ContentProviderType)provider.Type == type), provider => (CommonLib.ViewModels.AbstractBaseMenuItemViewModel)new global::App.Bookshelf.LoginMenuItem(provider, _navigationService, DialogService, contentService))));
    }
}
