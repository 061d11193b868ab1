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
            ShowProviders(pageStore.GetProviders(), (Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ContentProviderType)1);
        }
        catch (global::System.Exception ex)
        {
            Zaltaria.NLogger.NLogger.Error(StringDecoder.Decode(21329677), ex, StringDecoder.Decode(21329874), 42);
        }
    }
}
