/*
 * Lists the subcategories of a provider's category, which arrives as a navigation parameter. A
 * static category shows its own children. A dynamic one has its children fetched through
 * IContentService while a please-wait dialog is open. Each page's selected index is kept in a
 * static dictionary keyed by provider id and category name. That index is restored on backward
 * navigation and reset on forward navigation. Choosing a search or search-result category opens
 * the book list with a CategoryEntry, and any other item runs its own trigger. Message and
 * category-update events from the service are handled on the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using App.Bookshelf;
using CommonLib.Constants;
using CommonLib.Extensions;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

/// <summary>
/// This pageview model handle subcategories menus for ereader provider
/// </summary>
public sealed partial class CategoryListViewModel : DialogMenuViewModel
{
    /// <summary>
    /// Handle menu position history
    /// </summary>
    private static readonly Dictionary<string, int> SAVED_INDENT_DIC = new Dictionary<string, int>();
    /// <summary>
    /// The service that fetches dynamic content; the constructor subscribes to its message and
    /// category-update events.
    /// </summary>
    private readonly IContentService _model;
    private ContentProvider _provider;
    private Category _category;
    private Category _parentCategory;
    /// <summary>
    /// Set when a dynamic category had no children and the page went straight to the book list; the
    /// next OnNavigatedTo consumes it and refreshes instead of reading parameters.
    /// </summary>
    private bool _refreshOnReturn;
    private bool _isRefreshing;
    /// <summary>
    /// Key into SAVED_INDENT_DIC; it keeps its decoded start value until a category arrives, then
    /// becomes "providerId/categoryName".
    /// </summary>
    private string _id = StringDecoder.Decode(21317270);

    /// <summary>
    /// The base class receives the navigation service too; the field is set here as well because
    /// the methods below navigate through _navigationService.
    /// </summary>
    public CategoryListViewModel(INavigationService navigationService, IFileManagerDialogService dialogService, IContentService model) : base(navigationService, dialogService)
    {
        _navigationService = navigationService;
        _model = model;
        _model.MessageReceived += OnMessageReceived;
        _model.CategoriesLoaded += OnCategoriesLoaded;
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);

        // Handle page posision history
        if (navigationContext.NavigationType == NavigationType.BACKWARD)
        {
            // Parameters are not read yet, so _id is still the key from this page's previous
            // visit.
            if (SAVED_INDENT_DIC?.ContainsKey(_id) ?? false)
            {
                SelectedIndex = SAVED_INDENT_DIC[_id];
            }
        }

        // Returning from the book list opened for a childless dynamic category: the list is
        // refreshed and the parameters are ignored.
        if (_refreshOnReturn)
        {
            _refreshOnReturn = false;

            ViewModelFocus(SelectedIndex);
            // ContextIdle runs the refresh after the dispatcher has finished higher-priority work
            // such as layout and input, so the focus set just above applies first.
            DispatcherHelper.Dispatcher.BeginInvoke(new Action(RefreshItems), DispatcherPriority.ContextIdle);

            return;
        }

        //Navigate from another view
        var provider = navigationContext.NavigationParameters?[ParamConstants.Provider] as ContentProvider;
        // Without a provider parameter the page keeps whatever it already shows.
        if (provider == null)
        {
            return;
        }

        _provider = provider;

        if (navigationContext.NavigationParameters?[ParamConstants.Category] is Category category)
        {
            _category = category;
            // For example, provider "p1" and category "News" give the key "p1/News".
            _id = GetHandleId(_provider, category);

            // Handle page posision history
            if (navigationContext.NavigationType == NavigationType.BACKWARD)
            {
                if (SAVED_INDENT_DIC?.ContainsKey(_id) ?? false)
                {
                    SelectedIndex = SAVED_INDENT_DIC[_id];
                }
            }
            else if (navigationContext.NavigationType != NavigationType.BACKWARD)
            {
                // Reset position
                if (!SAVED_INDENT_DIC.IsNullOrEmpty())
                {
                    // Forward navigation starts at the top. An empty dictionary gets no entry, and
                    // UpdateSelectedIndex or TriggerSelectedItem writes one later.
                    SAVED_INDENT_DIC[_id] = 0;
                }
            }

            // For a dynamic category the header is not set here; the items come from
            // LoadDynamicCategoriesAsync, which the dialog runs.
            if (Category.IsDynamic(category))
            {
                // Look up dynamic content and refresh categories
                DialogService.ShowPleaseWaitDialog(UiStrings.ProvidersDynamicOakLoading, LoadDynamicCategoriesAsync);
            }
            else
            {
                HeaderTitle = category.Name;

                // Set categories
                var categories = category.Childs;
                // Each child becomes a CategoryMenuItemViewModel through CreateMenuItem.
                SetItems(categories.Select(CreateMenuItem));
            }
        }
    }

    public override void TriggerSelectedItem()
    {
        if (_selectedItem is CategoryMenuItemViewModel menuItem)
        {
            // The index is saved before any navigation so that coming back selects the same item.
            var idx = _listItems.IndexOf(SelectedItem);
            SAVED_INDENT_DIC[_id] = idx;
            SelectedIndex = idx;
            var selectedCategory = menuItem.SelectedCategory;

            // A default search category always shows its books. A search-result category shows
            // them only when the provider is signed in with OK or OKOAuth2. Every other case lets
            // the item navigate on its own.
            if (Category.IsDefaultSearchCategory(selectedCategory) || (IsValidProvider(_provider) && Category.IsSearchResult(selectedCategory)))
            {
                DisplayResults();
                return;
            }

            menuItem.TriggerItem();
        }
    }

    /// <summary>
    /// Given to the service as its credentials callback. It closes the please-wait dialog, lets the
    /// dispatcher catch up, waits 500 ms and returns null.
    /// </summary>
    private async Task<string> CloseDialogAsync()
    {
        //Close please wait dialog first
        NLogger.Debug("RefreshEreaderProviders - Close please wait dialog");
        await DialogService.CloseDialog(false);

        // An empty delegate invoked at Background priority returns only after the dispatcher has
        // handled queued work of higher priority, so the dialog's closing is processed first.
        DispatcherHelper.Dispatcher.Invoke(() =>
        {
        }, DispatcherPriority.Background);
        await Task.Delay(500);

        return null;
    }

    /// <summary>
    /// Fetches a dynamic category's content and uses only the first returned category. If none is
    /// returned, this is only logged. If it has children, they are listed. If it has no children,
    /// the page opens the book list for it on page 1 with an empty search. The please-wait dialog
    /// is closed on each of these paths and after a BookshelfException.
    /// </summary>
    private async Task LoadDynamicCategoriesAsync()
    {
        NLogger.Debug("GetList");
        if (_category != null && _provider != null)
        {
            _model.SetCredentialsCallback(CloseDialogAsync);
            var dynMenuId = Category.GetDynamicMenuId(_category);
            NLogger.Debug(string.Concat(StringDecoder.Decode(21318054), dynMenuId));

            try
            {
                // Content is asked for by provider id and the dynamic menu id of the current
                // category.
                var content = await _model.GetContent(_provider.Id, dynMenuId);
                var categories = content.FirstOrDefault();
                if (categories == null)
                {
                    NLogger.Debug(StringDecoder.Decode(21317233));
                }
                else if (categories.Childs.Count > 0)
                {
                    SetItems(categories.Childs.Select(CreateDynamicMenuItem));
                }
                else
                {
                    NLogger.Info("GetList| No child content found");
                    // So that coming back from the book list refreshes this page instead of
                    // showing it empty.
                    _refreshOnReturn = true;
                    // An empty or null category name falls back to the provider's name as the book
                    // list title.
                    var title = string.IsNullOrEmpty(categories.Name) ? _provider.Name : categories.Name;
                    var categoryEntry = new CategoryEntry(title, _provider.Id, categories, 1, string.Empty);
                    // The current position is saved before leaving, so a backward return restores
                    // it.
                    SAVED_INDENT_DIC[_id] = SelectedIndex;
                    await DialogService.CloseDialog(false);
                    _navigationService.NavigateTo(typeof(BookSelectionViewModel), new NavigationParameters
                    {
                        { ParamConstants.ContentProviderNavigationContext, categoryEntry },
                    });
                    return;
                }
            }
            catch (BookshelfException)
            {
                // After a BookshelfException the session is reset, the dialog closed and the list
                // left as it was.
                _model.ResetSession();
                await DialogService.CloseDialog(false);
                return;
            }
        }
        else
        {
            NLogger.Error("GetList|Unexpected Provider or Category argument", null);
        }

        await DialogService.CloseDialog(false);
    }

    /// <summary>
    /// Saves each position change under the current key, unless _id is empty.
    /// </summary>
    public override void UpdateSelectedIndex()
    {
        base.UpdateSelectedIndex();

        //Save position
        if (!string.IsNullOrEmpty(_id))
        {
            SAVED_INDENT_DIC[_id] = SelectedIndex;
        }
    }

    /// <summary>
    /// Asks for a text and lists the provider's books that match it in this category.
    /// </summary>
    public void StartSearch()
    {
        // Without a provider, no search dialog is shown.
        if (_provider == null)
        {
            return;
        }
        // Opens a text entry dialog whose confirm command passes the entered text to
        // OnSearchEntered.
        DialogService.ShowDialog(typeof(CommonLib.ViewModels.GenericTextEntryItemViewModel), CommonLib.Resources.strings.Search, new NavigationParameters
        {
            { CommonLib.ViewModels.GenericTextEntryItemViewModel.ConfirmParam, new CommonLib.Utils.DelegateCommand(OnSearchEntered) }
        }, System.Windows.SizeToContent.WidthAndHeight, System.Windows.WindowStartupLocation.CenterOwner, false, false);
    }

    private void OnSearchEntered(object text)
    {
        // Non-string or blank input is ignored. Entering "cats" gives CategoryEntry("cats",
        // provider id, current category, 1, "cats"): the query is both the title and the search
        // text.
        if (text is string query && !string.IsNullOrWhiteSpace(query))
        {
            ShowBooks(new CategoryEntry(query, _provider.Id, _category, 1, query));
        }
    }

    /// <summary>
    /// The books of the category selected.
    /// </summary>
    private void DisplayResults()
    {
        // Reached only from TriggerSelectedItem, after the selected item was matched as a
        // CategoryMenuItemViewModel.
        Category selected = ((CategoryMenuItemViewModel)_selectedItem).SelectedCategory;
        // An empty search text browses the category's books from page 1.
        ShowBooks(new CategoryEntry(selected.Name, _provider.Id, selected, 1, string.Empty));
    }

    private void ShowBooks(CategoryEntry categoryEntry)
    {
        _navigationService.NavigateTo(typeof(BookSelectionViewModel), new NavigationParameters
        {
            { ParamConstants.ContentProviderNavigationContext, categoryEntry },
        });
    }

    /// <summary>
    /// Search results need a provider signed in to.
    /// </summary>
    private static bool IsValidProvider(ContentProvider provider)
    {
        // True only for a non-null provider whose LoginStatus is OK or OKOAuth2.
        return provider != null && provider.LoginStatus is Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.LoginStatus.OK or Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.LoginStatus.OKOAuth2;
    }

    /// <summary>
    /// Joins the provider id and category name with a slash; categories with the same name under
    /// one provider share a saved position.
    /// </summary>
    private static string GetHandleId(ContentProvider provider, Category category) => $"{provider.Id}/{category.Name}";

    private AbstractBaseMenuItemViewModel CreateMenuItem(Category category) => new CategoryMenuItemViewModel(_provider, category, _navigationService);

    /// <summary>
    /// Dynamic children are built the same way as static ones.
    /// </summary>
    private AbstractBaseMenuItemViewModel CreateDynamicMenuItem(Category category) => CreateMenuItem(category);

    /// <summary>
    /// A dynamic category's children are asked again; a static one's are shown again.
    /// </summary>
    private void RefreshItems()
    {
        // Nothing to refresh before a provider and category have arrived.
        if (_category == null || _provider == null)
        {
            return;
        }
        // A dynamic category is fetched again under the please-wait dialog, while a static one's
        // children are listed again.
        if (Category.IsDynamic(_category))
        {
            DialogService.ShowPleaseWaitDialog(UiStrings.ProvidersDynamicOakLoading, LoadDynamicCategoriesAsync);
        }
        else
        {
            SetItems(_category.Childs.Select(CreateMenuItem));
        }
    }

    /// <summary>
    /// A provider's message is shown to the user.
    /// </summary>
    private void OnMessageReceived(object sender, Message message)
    {
        // The message box is queued on the dispatcher instead of shown from the event's caller.
        DispatcherHelper.Dispatcher.InvokeAsync(() => DialogService.ShowGenericMessageBox(message.Msg));
    }

    /// <summary>
    /// Updated categories are shown when this page lists one of them.
    /// </summary>
    private void OnCategoriesLoaded(object sender, List<Category> categories)
    {
        // Matched by name to the category shown. A null list or no match leaves the page
        // unchanged.
        Category updated = categories?.FirstOrDefault(category => category.Name == _category?.Name);
        if (updated != null)
        {
            _category = updated;
            // The matched category replaces the current one before the list is rebuilt on the
            // dispatcher.
            DispatcherHelper.Dispatcher.InvokeAsync(RefreshItems);
        }
    }
}
