/*
 * Builds the sign-in menu: bookshelf and settings entries, plus one login entry per content
 * provider once the bookshelf service has loaded them. The constructor subscribes to the service's
 * loaded event and starts initialization on a background task. Success sets _initialized; failure
 * rebuilds the menu without providers and shows an error. Navigation toggles _closed, so rebuilds
 * are skipped while the page is hidden, and showing the page again rebuilds from _initialized to
 * catch up on anything missed.
 */
using App.Bookshelf;
using CommonLib.Helpers;
using CommonLib.ViewModels;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using System;
using Zaltaria.NLogger;
using System.Threading.Tasks;

public sealed partial class BookshelfInitViewModel : DialogMenuViewModel
{
    private readonly IDolphinBookshelfService _bookshelfService;
    private readonly IContentService _contentService;
    /// <summary>
    /// Set while the page is navigated away from; rebuild requests arriving then are dropped, not
    /// queued.
    /// </summary>
    private bool _closed;
    /// <summary>
    /// True only after InitializeBookshelfAsync has returned without throwing; it stays false after
    /// a failure, so later navigations show no login entries.
    /// </summary>
    private bool _initialized;

    public BookshelfInitViewModel(
        INavigationService navigationService,
        IDolphinBookshelfService bookshelfService,
        IFileManagerDialogService fileManagerDialogService,
        IContentService contentService)
        : base(navigationService, fileManagerDialogService)
    {
        _bookshelfService = bookshelfService;
        _contentService = contentService;
        _bookshelfService.OnContentProvidersLoaded += _bookshelfService_OnContentProvidersLoaded;
        HeaderTitle = UiStrings.settings;
        // Not awaited, so the constructor returns before loading finishes; OnLoadedAsync catches
        // its own exceptions.
        Task.Run(OnLoadedAsync);
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        _closed = false;
        // Rebuilds from the last known load state, because updates were skipped while the page was
        // hidden.
        _bookshelfService_OnContentProvidersLoaded(_initialized);
        base.OnNavigatedTo(navigationContext);
    }

    public override void OnNavigatedFrom(NavigationContext navigationContext)
    {
        _closed = true;
        base.OnNavigatedFrom(navigationContext);
    }

    #region Private

    async Task OnLoadedAsync()
    {
        try
        {
            await _bookshelfService.InitializeBookshelfAsync();
            NLogger.Info("Loaded CP!");
            _initialized = true;
        }
        catch (Exception)
        {
            // Shows the menu without login entries, so the bookshelf and settings stay reachable
            // after a failed load.
            _bookshelfService_OnContentProvidersLoaded(false);
            NLogger.Error("Cannot load Bookshelf");
            DialogService.ShowGenericMessageBox(UiStrings.e_error_message_generic);
        }
    }

    #endregion

    private void _bookshelfService_OnContentProvidersLoaded(object? sender, EventArgs e)
    {
        _bookshelfService_OnContentProvidersLoaded(true);
    }

    /// <summary>
    /// The page lists the bookshelf and the settings and, once the content providers are loaded,
    /// one sign-in entry per provider. While the page is not shown, nothing changes.
    /// </summary>
    private void _bookshelfService_OnContentProvidersLoaded(bool loaded)
    {
        if (_closed)
        {
            return;
        }

        // Callers can run off the UI thread, as OnLoadedAsync does under Task.Run, so the items
        // are built and set through the dispatcher.
        DispatcherHelper.Dispatcher.InvokeAsync(() =>
        {
            List<AbstractBaseMenuItemViewModel> items = [new NavigationMenuItem(_navigationService), new SettingsMenuItem(_navigationService)];
            if (loaded)
            {
                items.AddRange(_contentService.GetContentProviders().Select(provider => new LoginMenuItem(provider, _navigationService, DialogService, _contentService)));
            }
            SetItems(items);
        });
    }
}
