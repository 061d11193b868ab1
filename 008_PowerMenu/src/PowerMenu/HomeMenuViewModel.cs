/*
 * Drives a home menu that lists the pinned applications followed by one extra entry that opens the
 * pinned-apps screen, and can swap that list for name-search results. UpDateUI rebuilds the pinned
 * list on the dispatcher, and it runs again on navigation, on focus, when search mode ends and
 * after a reset. A timer keeps CurrentTime and CurrentDate current, with its first tick aligned to
 * the next minute boundary. IsShowingSearchResults and _isUnpinDialogPending are state shared
 * across methods: search sets and clears the first, and the unpin confirmation sets the second so
 * that focus handling can skip rebuilding the list. The pin, unpin and query helpers act only when
 * the selection is a FolderMenuItem whose Application is a ShellItem.
 */
using Zaltaria.NLogger;
using CommonLib.ViewModels;
using CommonLib.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonLib.Models;
using System.Windows;
using CommonLib.Utils;
using CommonLib.Resources;
using CommonLib.Helpers;
using CommonLib.Extensions;
using CommonLib.Models.Navigations.Regions;
using Windows.UI.Notifications;
using System.Windows.Threading;
using TelteVex.Properties;
using System.Timers;

namespace PowerMenu;


public sealed class HomeMenuViewModel : AbstractBaseMenuViewModel
{
    #region Dependency Injection
    private readonly IRepositoryItemStore _service;
    private readonly IWorkflowHost _statusInformationService;
    private readonly CommonLib.Services.Interfaces.IDialogService _dialogService;
    #endregion

    #region Private Variables
    /// <summary>
    /// Set after the first NotifyTTS attempt, whether the toast succeeded or threw, so the toast is
    /// tried at most once per instance.
    /// </summary>
    private bool _hasToastBeenTriggered = false;
    /// <summary>
    /// Set when the unpin confirmation opens and cleared only in RestoreFocus; while it is true,
    /// ViewModelFocus does nothing.
    /// </summary>
    private bool _isUnpinDialogPending = false;
    private StatusBarViewModel _statusInformationViewModel;
    private PowerOptionsMenuViewModel _powerOptionsMenuViewModel;
    /// <summary>
    /// The first interval is the time left until the next whole minute, and the first tick resets
    /// it to 60000 ms.
    /// </summary>
    private System.Timers.Timer _clockTimer;
    private DelegateCommand _searchCommand;
    private DelegateCommand _clearSearchCommand;
    #endregion

    public HomeMenuViewModel(IRepositoryItemStore service, IWorkflowHost statusInformationService,
        CommonLib.Services.Interfaces.IDialogService dialogService, INavigationService navigationService,
        StatusBarViewModel statusBarViewModel, IOperationSteps powerService)
        : base(navigationService)
    {
        _service = service;
        _statusInformationService = statusInformationService;
        _dialogService = dialogService;
        StatusInformationViewModel = statusBarViewModel;
        // Built here rather than injected, and shares this menu's navigation service.
        PowerOptionsMenuViewModel = new PowerOptionsMenuViewModel(navigationService, powerService);
        // Started in the constructor, so CurrentTime and CurrentDate stay null until the first
        // tick, up to 60 seconds later.
        OnStartTimer();
    }

    #region Properties
    public bool IsShowingSearchResults;
    public StatusBarViewModel StatusInformationViewModel
    {
        get => _statusInformationViewModel;
        private set => _statusInformationViewModel = value;
    }

    public PowerOptionsMenuViewModel PowerOptionsMenuViewModel
    {
        get => _powerOptionsMenuViewModel;
        private set => _powerOptionsMenuViewModel = value;
    }
    public DelegateCommand SearchCommand
    {
        get => _searchCommand;
        set => _searchCommand = value;
    }

    public DelegateCommand ClearSearchCommand
    {
        get => _clearSearchCommand;
        set => _clearSearchCommand = value;
    }

    public static string PowerIcon => GetResourcePath(TelteVex.Resources.Icons.Icons.ShutdownIcon);
    public static string SearchIcon => GetResourcePath(TelteVex.Resources.Icons.Icons.SettingIcon);

    private string _currentTime;
    public string CurrentTime
    {
        get { return _currentTime; }
        set
        {
            _currentTime = value;
            OnPropertyChanged(nameof(CurrentTime));
        }
    }
    private string _currentDate;

    public string CurrentDate
    {
        get { return _currentDate; }
        set
        {
            _currentDate = value;
            OnPropertyChanged(nameof(CurrentDate));
        }
    }

    private string _searchContent;

    public string SearchContent {
        get { return _searchContent; }
        set
        {
            _searchContent = value;
            // The watermark shows only for an exactly empty string, so text made only of spaces
            // hides it.
            IsWatermark = _searchContent.Equals(string.Empty) ? Visibility.Visible : Visibility.Collapsed;
            OnPropertyChanged(nameof(SearchContent));
        }
    }
    private Visibility _isWatermark;

    public Visibility IsWatermark
    {
        get { return _isWatermark; }
        set
        {
            _isWatermark = value;
            OnPropertyChanged(nameof(IsWatermark));
        }
    }
    public string SearchWatermark => strings.Search;
    private string _headerTitle;

    public string HeaderTitle
    {
        get => _headerTitle;
        set
        {
            _headerTitle = value;
            OnPropertyChanged(nameof(HeaderTitle));
        }
    }
    #endregion
    #region Methods
    /// <summary>
    /// Queues the rebuild at DataBind priority instead of running it at once, so it can be called
    /// from any thread. The new list holds the pinned apps in repository order, with the add-app
    /// entry always last.
    /// </summary>
    private void UpDateUI()
    {
        NLogger.Info("UpDateUI", nameof(HomeMenuViewModel), 147);
        DispatcherHelper.Dispatcher.BeginInvoke(new Action(() =>
        {   
            // The Select is lazy, so the pinned apps are read when SetItems enumerates them inside
            // the dispatcher callback.
            IEnumerable<ActionMenuItem> items = _service.GetPinnedApps().Select(app => new ActionMenuItem(app, _service, null));

            SetItems(items.Append(CreateAddAppMenuItem()));
        }), DispatcherPriority.DataBind);
    }

    #endregion

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        UpDateUI();
        NotifyTTS();
    }

    /// <summary>
    /// If the unpin dialog was opened while search results were shown, only the flag is cleared, so
    /// the search list stays in place. Otherwise the index of the current selection is taken before
    /// the rebuild is queued, and focus is asked for that same position.
    /// </summary>
    public void RestoreFocus()
    {
        if (_isUnpinDialogPending && IsShowingSearchResults)
        {
            _isUnpinDialogPending = false;
            return;
        }
        NLogger.Info("OnFocused", nameof(HomeMenuViewModel), 170);
        _isUnpinDialogPending = false;
        int index = ListItems.IndexOf(SelectedItem);
        UpDateUI();
        ListItemsFocusCommand?.Execute(index);
    }

    private void OnStartTimer()
    {
        // At 12:00:45, for example, the interval is (60 - 45) * 1000 = 15000 ms, so the first tick
        // lands near 12:01:00.
        _clockTimer = new System.Timers.Timer((60 - DateTime.Now.Second) * 1000);
        _clockTimer.Elapsed += OnClockTick;
        _clockTimer.Start();
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so CurrentTime and CurrentDate
    /// raise PropertyChanged from that thread. Item1 of the service's pair is the time text and
    /// Item2 is the date text.
    /// </summary>
    public void OnClockTick(object sender, ElapsedEventArgs e)
    {
        // Only the first tick, which carries the partial-minute interval, changes the interval;
        // every later tick is 60 s apart.
        if (_clockTimer != null && _clockTimer.Interval != 60000)
        {
            _clockTimer.Interval = 60000;
        }

        var dateAndTime = _statusInformationService.GetCurrentTimeTexts();
        CurrentTime = dateAndTime.Item1;
        CurrentDate = dateAndTime.Item2;
    }

    public override void TriggerSelectedItem()
    {
        SelectedItem?.TriggerItem();
    }

    /// <summary>
    /// The pack URI of an icon of this assembly.
    /// </summary>
    private static string GetResourcePath(string iconName)
    {
        // The icon name is appended unchanged to a pack URI that points into this assembly's
        // Resources/Icons folder.
        return "pack://application:,,,/TelteVex;component/Resources/Icons/" + iconName;
    }

    /// <summary>
    /// The settings menu's commands by id. The sources hold no handler for them, so the id is
    /// logged and nothing else is done.
    /// </summary>
    public Task ExecuteCommandAsync(string commandId)
    {
        NLogger.Info("Command " + commandId, nameof(HomeMenuViewModel));
        return Task.CompletedTask;
    }

    /// <summary>
    /// Returns the entry at once, labelled with a localized name, and its action opens
    /// PinnedAppsViewModel as a child in the main region. The entry has no icon at first, and the
    /// icon is filled in later by the background task.
    /// </summary>
    public ActionMenuItem CreateAddAppMenuItem()
    {
        NLogger.Info("ConstructSettingsItem", nameof(HomeMenuViewModel), 206);
        var settingsApplication = new TextHolder
        {
            Name = StatusResources.LocalizedText02()
        };
        // The readable text is a second localized format string with the entry's name put in its
        // single placeholder.
        settingsApplication.SetReadableText(new ReadableString(string.Format(StatusResources.LocalizedText12(), StatusResources.LocalizedText02())));
        var item = new ActionMenuItem(settingsApplication, _service, () =>
        {
            _navigationService.NavigateTo(typeof(PinnedAppsViewModel), null, null, NavigationType.Child, RegionType.Main);
        });
        // The shell folder icon is fetched off the UI thread, and any exception is logged, leaving
        // the entry without an icon.
        Task.Run(() =>
        {
            try
            {
                NLogger.Info("Loading icon for Settings.", nameof(HomeMenuViewModel), 221);
                var icon = IconLocator.GetDefaultIcon(IconLocator.SIID_FOLDER);
                var bitmapSource = icon?.ToImageSource();
                if (bitmapSource == null)
                {
                    NLogger.Info("No icon found for Settings.", nameof(HomeMenuViewModel), 225);
                    return;
                }
                // A WPF freezable made on a worker thread can only be used on the UI thread once
                // it is frozen, and an unfreezable one is assigned anyway after a warning.
                if (bitmapSource.CanFreeze)
                {
                    bitmapSource.Freeze();
                }
                else
                {
                    NLogger.Warn("Warning: Source is not Freezable.", nameof(HomeMenuViewModel), 236);
                }
                // The Icon property is set on the dispatcher because the entry is bound to the UI.
                DispatcherHelper.Dispatcher.BeginInvoke(() => item.Icon = bitmapSource);
            }
            catch (Exception ex)
            {
                NLogger.Error("Error retrieving icon for Settings.", ex, nameof(HomeMenuViewModel), 243);
            }
        });

        return item;
    }

    /// <summary>
    /// Asks the repository for entries whose Name contains the trimmed query, ignoring case. A
    /// matching entry with children contributes only its children, one level deep and not filtered
    /// again by name. Results are sorted by Name. Search mode and the titles are set in both
    /// outcomes, and false means the list was cleared. A query that trims to empty matches every
    /// entry, because Contains("") is true.
    /// </summary>
    public async Task<bool> SearchAsync(string query)
    {
        query = query.Trim();
        NLogger.Debug("uriString = " + query, nameof(HomeMenuViewModel), 253);
        List<ShellItem> allApplications = new();
        foreach (var entry in await _service.WhereAsync(app => app.Name.Contains(query, StringComparison.OrdinalIgnoreCase)))
        {
            if (entry.HasChildren())
            {
                // A null Children collection adds nothing, even when HasChildren is true.
                allApplications.AddRange(entry.Children ?? Array.Empty<ShellItem>());
            }
            else
            {
                allApplications.Add(entry);
            }
        }

        // This query is lazy, so Any, Count and SetItems each re-run the sort and the projection,
        // which builds new ActionMenuItem objects each time.
        IEnumerable<ActionMenuItem> items = allApplications
                                    .OrderBy(x => x.Name)
                                    .Select(entry => new ActionMenuItem(entry, _service, null));

        IsShowingSearchResults = true;

        HeaderTitle = strings.SearchResults;
        UpdateTitleBar($"{strings.SearchResults} - {StatusResources.AppTitle}");
        if (!items.Any())
        {
            // With no matches, the old list is cleared instead of being left in place, so the view
            // never shows stale items under the search-results header.
            ListItems.Clear();
            return false;
        }
        else
        {
            NLogger.Debug($"found {items.Count()} items in Menu", nameof(HomeMenuViewModel), 285);
        }
        SetItems(items);
        return true;
    }

    /// <summary>
    /// Returns true only when it actually left search mode, after queueing the rebuild and
    /// restoring both titles.
    /// </summary>
    public bool TryReturnFromSearch()
    {
        if (IsShowingSearchResults)
        {
            IsShowingSearchResults = false;
            UpDateUI();
            HeaderTitle = StatusResources.AppTitle;
            UpdateTitleBar(StatusResources.AppTitle);
            return true;
        }
        return false;
    }

    public string PinSelectedApp()
    {
        // Returns null unless the selection is an application item that the service has now
        // pinned.
        if (_selectedItem is FolderMenuItem itemVM &&
            itemVM.Application is ShellItem app &&
            _service.Pin(app))
        {
            NLogger.Info("Pinned application '" + app.Name + "'.", nameof(HomeMenuViewModel), 310);
            return app.Name;
        }
        return null;
    }

    /// <summary>
    /// The pending flag is set before the dialog opens. Neither callback clears it, and the list is
    /// not rebuilt here. Both Yes and No set IsMainWindowActive to false, and only Yes unpins.
    /// </summary>
    public void ConfirmUnpinSelectedApp()
    {
        if (_selectedItem is FolderMenuItem itemVM &&
            itemVM.Application is ShellItem selectedApp)
        {
            _isUnpinDialogPending = true;
            _dialogService.ShowYesNoDialog(
                string.Format(StatusResources.LocalizedText36(), selectedApp.Name),
                string.Format(StatusResources.LocalizedText37(), selectedApp.Name),
                () =>
                {
                    NLogger.Info("Removing application '" + selectedApp.Name + "'.", nameof(HomeMenuViewModel), 326);
                    _service.Unpin(selectedApp);
                    ShellWindow.IsMainWindowActive = false;
                },
                () => ShellWindow.IsMainWindowActive = false,
                MessageBoxImage.Question,
                MessageBoxResult.Yes);
        }
    }

    /// <summary>
    /// Any selection that is not an application item counts as not pinned.
    /// </summary>
    public bool IsSelectedAppPinned()
    {
        if (_selectedItem is FolderMenuItem itemVM &&
            itemVM.Application is ShellItem app)
        {
            return _service.IsPinned(app);
        }
        return false;
    }

    public bool IsSelectedItemApp()
    {
        return _selectedItem is FolderMenuItem itemVM && itemVM.Application is ShellItem;
    }

    /// <summary>
    /// Yes runs ResetPinnedApps, and No only marks the main window inactive.
    /// </summary>
    public void ConfirmResetPinnedApps()
    {
        _dialogService.ShowYesNoDialog(
            StatusResources.LocalizedText09(),
            StatusResources.LocalizedText28(),
            ResetPinnedApps,
            () => ShellWindow.IsMainWindowActive = false,
            MessageBoxImage.Question,
            MessageBoxResult.Yes);
    }

    /// <summary>
    /// Anything that is not a non-empty string is ignored. A malformed string makes the Uri
    /// constructor throw, and the exception ends up in the returned task.
    /// </summary>
    public async Task OnLaunchUriClicked(object uri)
    {
        var uriString = uri as string;
        if (uriString != null && !string.IsNullOrEmpty(uriString))
        {
            await Windows.System.Launcher.LaunchUriAsync(new Uri(uriString));
        }
    }

    public void SendWinCShortcut()
    {
        PowerController.Execute();
    }

    public void RefreshPowerOptions()
    {
        PowerOptionsMenuViewModel?.RequestButtonFocus();
    }

    /// <summary>
    /// Gives the speech text of the first listed item, or an empty string when the list is empty.
    /// </summary>
    public string GetFirstItemSpeech()
    {
        if (_listItems.Count == 0)
        {
            return string.Empty;
        }
        return _listItems.First().Title.TtsString;
    }

    public string GetSelectedAppName()
    {
        if (_selectedItem is FolderMenuItem itemVM &&
            itemVM.Application is ShellItem app)
        {
            return app.Name;
        }
        return string.Empty;
    }

    /// <summary>
    /// While the unpin dialog is pending, nothing runs, including the base class's focus handling.
    /// </summary>
    public override void ViewModelFocus()
    {
        if (_isUnpinDialogPending)
        {
            return;
        }
        UpDateUI();
        UpdateTitleBar(StatusResources.AppTitle);
        base.ViewModelFocus();
    }

    /// <summary>
    /// Does nothing when there is no current Application or main window.
    /// </summary>
    private static void UpdateTitleBar(string title)
    {
        Window mainWindow = Application.Current?.MainWindow;
        if (mainWindow != null)
        {
            mainWindow.Title = title;
        }
    }

    /// <summary>
    /// Leaves search mode in the same way as TryReturnFromSearch, then always asks focus for the
    /// first item, even when no search was active.
    /// </summary>
    public void ReturnToSearchResults()
    {
        if (IsShowingSearchResults)
        {
            IsShowingSearchResults = false;
            UpDateUI();
            HeaderTitle = StatusResources.AppTitle;
            UpdateTitleBar(StatusResources.AppTitle);
        }
        ListItemsFocusCommand?.Execute(0);
    }

    private void NotifyTTS()
    {
        // When launch is not allowed, the flag stays false, so a later navigation can still show
        // the toast.
        if (_hasToastBeenTriggered || !MainApplication.IsLaunchAllowed)
        {
            return;
        }
        try
        {
            NLogger.Info("Notify TTS tooltip", nameof(HomeMenuViewModel), 435);
            _dialogService.ShowToastMessage(StatusResources.ToastMessageText(), MainApplication.AppUserModelId, ToastNotificationPriority.High);
        }
        catch (Exception ex)
        {
            NLogger.Error("Exception has been thrown while showing a toast message", ex, nameof(HomeMenuViewModel), 440);
        }
        _hasToastBeenTriggered = true;
    }

    /// <summary>
    /// Replaces the saved pinned-apps setting with the default declared for that property, then
    /// saves it. The repository is refreshed before the list rebuild is queued, and the main window
    /// is marked inactive.
    /// </summary>
    private void ResetPinnedApps()
    {
        NLogger.Info("Resetting pinned applications", nameof(HomeMenuViewModel), 354);
        Settings.GetDefault().PinnedAppsList = (string)Settings.GetDefault().Properties[nameof(Settings.PinnedAppsList)].DefaultValue;
        Settings.GetDefault().Save();
        _service.Refresh();
        UpDateUI();
        ShellWindow.IsMainWindowActive = false;
    }
}
