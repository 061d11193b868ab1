/*
 * Shows the page of content providers, listing only the Oakwebreading type, each as a menu item
 * that opens its categories. The list is rebuilt on each navigation to the page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using App.Bookshelf;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public sealed class ContentProviderListViewModel : PresenterViewModelBase
{
    public ContentProviderListViewModel(INavigationService navigationService, IFileManagerDialogService dialogService, IContentService model) :
        base(navigationService, dialogService, model)
    {
        HeaderTitle = UiStrings.ProvidersPageTitle;
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);

        //Refresh items
        DispatcherHelper.Dispatcher.InvokeAsync(RefreshOakProviders, DispatcherPriority.Background);
    }

    /// <summary>
    /// Any exception while reading or listing the providers is logged and leaves the list as it
    /// was.
    /// </summary>
    private async Task RefreshOakProviders()
    {
        try
        {
            LoadProviderItems(contentService.GetContentProviders(), ContentProviderType.Oakwebreading);
        }
        catch (Exception ex)
        {
            NLogger.Error(StringDecoder.Decode(21329836), ex);
        }
    }

    /// <summary>
    /// The providers of this kind, each an entry to its categories.
    /// </summary>
    private void LoadProviderItems(System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider> providers, ContentProviderType type)
    {
        // Providers are kept when their Type, cast to ContentProviderType, equals the requested
        // type; each shares this page's navigation, dialog and content services.
        SetItems(providers.Where(provider => (ContentProviderType)provider.Type == type).Select(provider => new ContentProviderMenuItemViewModel(provider, _navigationService, DialogService, contentService)));
    }
}
