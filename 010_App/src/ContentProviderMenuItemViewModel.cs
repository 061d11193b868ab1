/*
 * A menu entry for one content provider that decides where its trigger leads. The trigger first
 * checks for internet access and a known provider type, and refreshes the provider's token when a
 * login is forced or required. It then routes by provider type and by the shape of the root
 * category. Routes go to a category list, a book list or a magazine list, or else to a message or
 * a log entry. The provider instance is swapped for a freshly loaded one after a successful
 * refresh.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using App.Bookshelf;
using CommonLib.Constants;
using CommonLib.Models;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public sealed class ContentProviderMenuItemViewModel : AbstractBaseMenuItemViewModel
{
    /// <summary>
    /// Replaced by the reloaded provider after RefreshProviderAsync succeeds, so later triggers use
    /// its new login state.
    /// </summary>
    public ContentProvider Provider;
    private readonly INavigationService _navigationService;
    private readonly IFileManagerDialogService _dialogService;
    private readonly IContentService _model;
    private readonly DelegateCommand _cancelCommand;
    /// <summary>
    /// When true, the next trigger refreshes the token even if the provider does not report
    /// LoginRequired.
    /// </summary>
    private bool _forceLoginCached = false;

    public ContentProviderMenuItemViewModel(ContentProvider provider, INavigationService navigationService, IFileManagerDialogService dialogService, IContentService model)
    {
        Provider = provider;
        _navigationService = navigationService;
        _dialogService = dialogService;
        _model = model;

        Title = new ReadableString(Provider.Name);
    }

    public DelegateCommand CancelCommand
    {
        get => _cancelCommand;
        init { _cancelCommand = value; }
    }
    public bool ForceLoginCached
    {
        get => _forceLoginCached;
        set => _forceLoginCached = value;
    }

    public override async void TriggerItem()
    {
        if (!PlaceholderViewModel.IsInternetAvailable())
        {
            _dialogService.ShowGenericMessageBox(strings.CheckInternetAccess);
            return;
        }

        if (Provider == null || (ContentProviderType)Provider.Type == ContentProviderType.Unknown)
        {
            _dialogService.ShowGenericMessageBox(UiStrings.UnableToAccessContent);
            return;
        }

        // A refresh runs when it is forced or when the provider needs a login; a failed refresh
        // shows a message and stops.
        if (ForceLoginCached || Provider.LoginStatus == LoginStatus.LoginRequired)
        {
            if (!await RefreshProviderAsync())
            {
                _dialogService.ShowGenericMessageBox(UiStrings.UnableToAccessContent);
                return;
            }
        }

        // The route depends on the first root category and on its first child, which is null when
        // the root has none.
        var rootCategory = Provider.Root.First();
        var mainCategory = rootCategory.Childs.FirstOrDefault();

        switch ((ContentProviderType)Provider.Type)
        {
            case ContentProviderType.Unknown:
                NLogger.Error("wrong llok", null);
                break;
            // An Ereader provider with subcategories opens the category list with the provider and
            // its root. One whose root has no child, or a default search child, opens the book
            // list for the root on page 1.
            case ContentProviderType.Ereader:
                if (Category.HasSubCategories(rootCategory))
                {
                    _navigationService.NavigateTo(typeof(CategoryListViewModel), new NavigationParameters
                    {
                        { ParamConstants.Provider, Provider },
                        { ParamConstants.Category, rootCategory },
                    });

                }
                else if (mainCategory == null || Category.IsDefaultSearchCategory(mainCategory))
                {
                    var categoryEntry = new CategoryEntry(rootCategory.Name, Provider.Id, rootCategory, 1, string.Empty);
                    _navigationService.NavigateTo(typeof(BookSelectionViewModel), new NavigationParameters
                    {
                        { ParamConstants.ContentProviderNavigationContext, categoryEntry },
                    });
                }
                else
                {
                    NLogger.Debug("Unhandled case in the switch");
                }
                break;
            // An Oakwebreading provider with subcategories opens the category menu with the
            // provider only. An auto-subscribe root or first child only shows a message. A missing
            // child or a magazine-result child opens the magazine list for the root.
            case ContentProviderType.Oakwebreading:
                if (Category.HasSubCategories(rootCategory))
                {
                    _navigationService.NavigateTo(typeof(CategoryMenuViewModel), new NavigationParameters
                    {
                        { ParamConstants.Provider, Provider },
                    });
                }
                else if (Category.IsMagazineAutoSubscribe(rootCategory) || (mainCategory != null && Category.IsMagazineAutoSubscribe(mainCategory))) // Magazine / journal auto subscribe categories list
                {
                    _dialogService.ShowGenericMessageBox(UiStrings.MagazinesAutoSubscribeMessage);
                }
                else if (mainCategory == null || Category.IsMagazineResult(mainCategory))
                {
                    NLogger.Debug("DEFAULT SEARCH case 2 in the switch");
                    var categoryEntry = new CategoryEntry(rootCategory.Name, Provider.Id, rootCategory, 1, string.Empty);
                    // The magazine list takes the entry under a decoded parameter key rather than
                    // ParamConstants.ContentProviderNavigationContext.
                    _navigationService.NavigateTo(typeof(MagazineListViewModel2), new NavigationParameters
                    {
                        { StringDecoder.Decode(21316193), categoryEntry },
                    });
                }
                else
                {
                    NLogger.Debug("Unhandled case in the switch");
                }

                break;
        }
    }

    /// <summary>
    /// Refreshes the token, then finds the provider again by id among the loaded providers. Returns
    /// false for a null provider, for one missing after the reload, or when any exception is
    /// thrown.
    /// </summary>
    private async Task<bool> RefreshProviderAsync()
    {
        try
        {
            if (Provider == null)
            {
                return false;
            }

            await _model.RefreshToken(Provider.Id);
            // The forced-login flag is cleared only once RefreshToken has returned without
            // throwing.
            ForceLoginCached = false;
            var contentProviders = _model.GetLoadedProviders();
            var reloaded = contentProviders.FirstOrDefault(p => p.Id == Provider.Id);
            if (reloaded == null)
            {
                return false;
            }

            Provider = reloaded;
            return true;
        }
        catch (Exception exception)
        {
            NLogger.Error(string.Concat("GetProvider()| Error while loading provider ", Provider?.Name), exception);
            return false;
        }
    }
}
