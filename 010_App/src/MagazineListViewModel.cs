/*
 * Lists the user's subscribed magazines, each entry leading to its issues. A normal navigation
 * shows a wait dialog while StartLoadingBooksSearch runs. It fetches the subscriptions, logs in
 * with cached credentials to each magazine's provider found among the logged-in magazine
 * providers, and refetches if any login succeeded. It then fills the list on the UI thread. A
 * navigation whose refresh argument is true skips all of this and rebuilds from the stored
 * _magazines. SaveTemporaryFile also writes out that stored list.
 */
using App.Bookshelf;
using CommonLib.Helpers;
using CommonLib.Models;
using FileManagerLib.Services.Interface;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;
using System.Windows.Threading;

public sealed partial class MagazineListViewModel : DialogMenuViewModel
{
    private readonly IDolphinBookshelfService _bookshelfService;
    /// <summary>
    /// Holds the last fetched subscriptions. It starts empty, so the refresh path and saving work
    /// before any fetch, producing an empty list or file.
    /// </summary>
    private List<Magazine> _magazines = new List<Magazine>();

    /// <summary>
    /// CTOR
    /// </summary>
    public MagazineListViewModel(
        INavigationService navigationService,
        IDolphinBookshelfService bookshelfService,
        IFileManagerDialogService fileManagerDialogService)
        : base(navigationService, fileManagerDialogService)
    {
        _bookshelfService = bookshelfService;
        HeaderTitle = UiStrings.bookshelf;
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);

        bool refreshShelf = false;
        // Only a bool value counts. A missing parameter set, missing key or value of another type
        // leaves refreshShelf false and triggers a full reload.
        if (navigationContext.NavigationParameters?[VictorReaderResources.arg_refresh] is bool b)
        {
            refreshShelf = b;
        }

        if (refreshShelf)
            LoadSubscribedBooksIntoListItems();
        else
            DialogService.ShowPleaseWaitDialog(UiStrings.loading_dots, StartLoadingBooksSearch);
    }

    async Task StartLoadingBooksSearch()
    {
        // Clears the shown entries first, so the list stays empty while loading.
        _listItems.Clear();

        var loggedInProviders = _bookshelfService.GetLoggedInMagazinesProviders();

        try
        {
            _magazines = await _bookshelfService.GetSubscribedMagazinesAsync();
            bool loggedInAny = false;
            foreach (var magazine in _magazines)
            {
                // Magazines whose provider is not in the logged-in list are skipped. With several
                // magazines from one provider, LoginCachedAsync runs once for each of them.
                if (!loggedInProviders.Any(m => m.Id == magazine.ContentProviderId))
                    continue;

                try
                {
                    await _bookshelfService.LoginCachedAsync(magazine.ContentProviderId);
                    NLogger.Debug("Creating Bookshelf.Page : " + magazine.ContentProviderId);
                    loggedInAny = true;

                    var loggedIn = loggedInProviders.FirstOrDefault(m => m.Id == magazine.ContentProviderId);
                    if (loggedIn != null)
                        loggedIn.LoginStatus = LoginStatus.Yes;
                }
                catch (Exception ex)
                {
                    // A failed login is only logged; the loop continues with the next magazine.
                    NLogger.Error("StartLoadingBooksSearch : Error logging in to the CP : ", ex);
                }
            }

            if (loggedInAny)
            {
                // Refetched only when at least one login succeeded; otherwise the first result is
                // kept.
                _magazines = await _bookshelfService.GetSubscribedMagazinesAsync();
            }

            await DialogService.CloseDialog(false);

            // Invoke blocks this task until the items are set on the UI thread at Background
            // priority.
            DispatcherHelper.Dispatcher.Invoke(LoadSubscribedBooksIntoListItems, DispatcherPriority.Background);
        }
        catch (Exception ex)
        {
            NLogger.Error("StartLoadingBooksSearch : Error loading data : ", ex);
        }
    }

    /// <summary>
    /// The subscribed magazines, each an entry to its issues.
    /// </summary>
    private void LoadSubscribedBooksIntoListItems()
    {
        SetItems(_magazines.Select(magazine => new MagazineMenuItem(magazine, _navigationService, DialogService, _bookshelfService)));
    }

    /// <summary>
    /// Saves the names of the subscribed magazines, one a line, to a file the user picks.
    /// </summary>
    public async void SaveTemporaryFile()
    {
        // Opens in My Documents, passing HeaderTitle and a txt filter such as "txt|*.txt". An
        // empty or null result skips the write.
        string fileName = await DialogService.ShowSaveFileDialogAsync(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), HeaderTitle, TextPatterns.BuildFileFilter("txt"));
        if (!string.IsNullOrEmpty(fileName))
        {
            // WriteAllLinesAsync creates the file or overwrites an existing one.
            await System.IO.File.WriteAllLinesAsync(fileName, _magazines.Select(magazine => magazine.Name));
        }
    }
}
