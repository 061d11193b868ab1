/*
 * Shows a magazine's issues as a list of menu items and keeps that list in step with the bookshelf
 * service. Navigating in either rebuilds the list from the magazine passed in, or shows a
 * please-wait dialog that fetches the subscribed magazines again. The "Refresh" navigation
 * parameter carries that choice between visits: it is set to false on the way to an issue download
 * and read back when the page is returned to.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using App.Bookshelf;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

/// <summary>
/// Handles the action of opening magazine list page
/// </summary>
public sealed partial class MagazineDetailViewModel(
    INavigationService nav,
    IFileManagerDialogService dialog,
    IDolphinBookshelfService book
) : DialogMenuViewModel(nav, dialog)
{
    private readonly IDolphinBookshelfService _book = book;

    /// <summary>
    /// Associates the magazine to display issues from
    /// </summary>
    public Magazine? CurrentMagazine;

    /// <summary>
    /// Starts as true and is replaced by the last "Refresh" value received; OnNavigatedFrom passes
    /// it on when it has to create the parameters itself.
    /// </summary>
    private bool _isRefresh = true;

    /// <summary>
    /// Called after the user has navigated to the page
    /// </summary>
    public override void OnNavigatedTo(NavigationContext context)
    {
        base.OnNavigatedTo(context);
        var magazineFromNav = context.NavigationParameters?["Magazine"] as Magazine;
        if (magazineFromNav is not null)
        {
            CurrentMagazine = magazineFromNav;
            // For a magazine named "Weekly" with 3 issues this gives "Weekly 3 Issues".
            HeaderTitle = CurrentMagazine.Name + " " + magazineFromNav.Issues.Count + " Issues";
            NLogger.Debug($"Search Magazine: {CurrentMagazine.Name}, Issues: {CurrentMagazine.Issues.Count}", nameof(MagazineDetailViewModel));
        }
        // Refresh true only rebuilds the items from the magazine already held and returns. False,
        // or no value at all, goes on to the loading dialog, which fetches again.
        if (context.NavigationParameters?["Refresh"] is bool refreshFromNav)
        {
            _isRefresh = refreshFromNav;
            if (_isRefresh)
            {
                UpdateMagazineList();
                return;
            }
        }
        // Queued at Background priority, so the dialog opens after the navigation has finished on
        // the dispatcher.
        _ = DispatcherHelper.Dispatcher.InvokeAsync(ShowLoadingView, DispatcherPriority.Background);
    }

    /// <summary>
    /// Called after the user has navigated from this page
    /// </summary>
    public override void OnNavigatedFrom(NavigationContext context)
    {
        // Going to an issue download adds Refresh false, but only if parameters already exist.
        if (context.ViewModel is IssueDownloadViewModel)
        {
            context.NavigationParameters?.Add("Refresh", false);
            return;
        }
        if (context.NavigationParameters is null)
        {
            context.NavigationParameters = new() { { "Refresh", _isRefresh } };
            return;
        }
        context.NavigationParameters.Add("Refresh", true);
    }

    /// <summary>
    /// Fetch the issues from a magazine
    /// </summary>
    private async Task FetchDataFilesAsync()
    {
        // The list is emptied first, so a failed fetch leaves it empty until UpdateMagazineList
        // runs.
        _listItems.Clear();
        NLogger.Debug("FetchDataFilesAsync fetching magazine issues", nameof(MagazineDetailViewModel));
        try
        {
            var magazines = await _book.GetSubscribedMagazinesAsync();
            // The magazine is found again by handle id; if it is no longer subscribed,
            // CurrentMagazine becomes null and the list stays empty.
            CurrentMagazine = magazines.FirstOrDefault(MatchesSelectedMagazine);
            SelectedIndex = 0;
            NLogger.Debug("FetchDataFilesAsync magazine fetch completed", nameof(MagazineDetailViewModel));
        }
        catch (Exception ex)
        {
            // Errors are only logged; the list is still rebuilt below from whatever magazine is
            // held.
            NLogger.Error("Error fetching Magazine issues", ex, nameof(MagazineDetailViewModel));
        }

        UpdateMagazineList();
    }

    /// <summary>
    /// Compares with the CurrentMagazine held before the fetch, because FirstOrDefault finishes
    /// before the assignment.
    /// </summary>
    private bool MatchesSelectedMagazine(Magazine magazine) => magazine.Handle.Id == CurrentMagazine?.Handle.Id;

    /// <summary>
    /// The magazine's issues, each an entry to read it or download it.
    /// </summary>
    private void UpdateMagazineList()
    {
        if (CurrentMagazine == null)
        {
            return;
        }
        // Each item gets FetchDataFilesAsync as a callback, so it can reload the list after acting
        // on its issue.
        SetItems(CurrentMagazine.Issues.Select(issue => new IssueMenuItemViewModel(issue, CurrentMagazine, _navigationService, DialogService, _book, FetchDataFilesAsync)));
    }

    private void ShowLoadingView()
    {
        DialogService.ShowPleaseWaitDialog(UiStrings.loading_dots, FetchDataFilesAsync);
    }

    /// <summary>
    /// Returns the selected issue; the list is then fetched again.
    /// </summary>
    public async void DeleteSelectedItem()
    {
        if (_selectedItem is IssueMenuItemViewModel issueItem)
        {
            // The list is fetched only after the return has finished, so the returned issue is
            // gone from it.
            await issueItem.ReturnIssueAsync();
            await FetchDataFilesAsync();
        }
    }

    /// <summary>
    /// Opens the selected issue's location.
    /// </summary>
    public void OpenPageInBrowser()
    {
        // Only the issue's first location is opened; with no locations nothing happens.
        if (_selectedItem is IssueMenuItemViewModel issueItem && issueItem.Issue.Locations.FirstOrDefault() is Location location)
        {
            LinkLauncher.Open(location.Url, issueItem.Issue.Id);
        }
    }
}
