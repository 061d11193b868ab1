/*
 * Keeps a list of pinned shell items and the commands on them. On navigation it sets the main
 * window title and loads items from the injected store into ListItems, wrapping each in a
 * FolderMenuItem. It then sorts the items by name and, in the background, hides entries whose file
 * or folder no longer exists. The first load takes every item, and later loads, which run only
 * when the store reports changes, apply just the added and removed ones. For the selected item it
 * can open a child menu, pin it, unpin it after a yes/no dialog, or report its name and pin state.
 */
using Zaltaria.NLogger;
using CommonLib.Extensions;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using TelteVex.Properties;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Windows.System;

namespace PowerMenu
{
    public class PinnedAppsViewModel : AbstractBaseMenuViewModel
    {
        #region VARIABLES

        /// <summary>
        /// Item store that LoadPinnedItemsAsync reads for changes and for added and removed items.
        /// It also answers pin, unpin and pin-state calls and is handed to every FolderMenuItem.
        /// </summary>
        protected readonly IRepositoryItemStore host;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// When false, OnNavigatedTo only sets the title, and LoadPinnedItemsAsync must be called
        /// some other way.
        /// </summary>
        private readonly bool _loadOnNavigatedTo;
        /// <summary>
        /// False until a load has run; after that, loads apply deltas instead of re-adding every
        /// item, which would duplicate rows.
        /// </summary>
        private bool _isUpdateListItem;
        /// <summary>
        /// Set when the unpin dialog opens. The next ViewModelFocus call consumes and clears it,
        /// and HelpPopupFocusedEventHandler leaves the title alone while it is set.
        /// </summary>
        private bool _refreshAfterDelete;

        #endregion

        #region CONTRUCTOR

        public PinnedAppsViewModel(IRepositoryItemStore appManager, INavigationService navigationService,
            IDialogService dialogService, bool loadOnNavigatedTo = true) :
            base(navigationService)
        {
            host = appManager;
            _dialogService = dialogService;
            _loadOnNavigatedTo = loadOnNavigatedTo;
        }

        #endregion

        #region PUBLIC METHODS

        /// <inheritdoc />
        public override async void OnNavigatedTo(NavigationContext navigationContext)
        {
            SetWindowTitle(StatusResources.LocalizedText02() + StringLookup.GetString(668609494) + StatusResources.PinnedAppsTitle);

            if (_loadOnNavigatedTo)
            {
                await LoadPinnedItemsAsync();
            }
        }

        public override void ViewModelFocus()
        {
            // Focus coming back after the unpin dialog is swallowed once so the page stays open;
            // any other focus leaves for the home menu.
            if (_refreshAfterDelete)
            {
                _refreshAfterDelete = false;
                return;
            }

            GoBackToHome();
        }

        public void HelpPopupFocusedEventHandler()
        {
            // The flag is only read here, not cleared.
            if (!_refreshAfterDelete)
            {
                SetWindowTitle(StatusResources.PinnedAppsTitle);
            }
        }

        public async Task LoadPinnedItemsAsync()
        {
            // Returns without touching ListItems when the store reports no changes, so navigating
            // back here does not reload the list.
            if (!host.HasChanges())
            {
                return;
            }

            host.SetDirty(false);

            // The first load takes every cached entry. Every later load takes the newly added
            // entries and then drops the removed ones.
            var applications = _isUpdateListItem
                ? await host.GetAddedItemsAsync()
                : await host.GetAllItemsAsync();

            // New rows are appended at the end; SortPinnedPriority moves them into name order
            // below.
            ListItems.AddRange(applications.Select(CreateListItemViewModel));

            if (_isUpdateListItem)
            {
                // Each removed item is matched by == against each row's ShellItem and the first
                // match is removed; items with no row are ignored.
                foreach (var archivedApp in await host.GetRemovedItemsAsync())
                {
                    // Cast throws if ListItems holds anything other than FolderMenuItem.
                    var toRemove = ListItems
                        .Cast<FolderMenuItem>()
                        .FirstOrDefault(item => item.Application is ShellItem app && app == archivedApp);

                    if (toRemove is not null)
                    {
                        ListItems.Remove(toRemove);
                    }
                }
            }

            // Set only once a load has actually run, so a first call that returned early still
            // does a full load next time.
            _isUpdateListItem = true;
            SortPinnedPriority();
            ListItemsFocusCommand?.Execute(null);
            // Not awaited: the path checks run on a thread-pool thread, and this method returns
            // before invalid rows are hidden.
            _ = Task.Run(HideInvalidApps);
        }

        /// <inheritdoc/>
        public override void TriggerSelectedItem()
        {
            // A null selection, or one that is not a FolderMenuItem, does nothing.
            if (_selectedItem is FolderMenuItem itemViewModel)
            {
                // A ShellItem with children opens as a sub-menu page, passed under a looked-up
                // key; anything else is triggered directly.
                if (itemViewModel.Application is ShellItem app && app.HasChildren())
                {
                    _navigationService.NavigateTo(typeof(MenuPageViewModel),
                        new NavigationParameters
                        {
                            { ResourceStringLoader.GetString(668609386), app }
                        }
                    );
                    return;
                }

                _selectedItem.TriggerItem();
            }
        }

        public void SendWinCShortcut()
        {
            PowerController.SendWinCShortcut();
        }

        public void ResetPinnedApps()
        {
            NLogger.Info(StringLookup.GetString(668608642));
            // Replaces the pinned list setting with its declared default value and saves it before
            // the store is refreshed.
            Settings.GetDefault().PinnedAppsList = (string)Settings.GetDefault().Properties[StringLookup.GetString(668614255)].DefaultValue;
            Settings.GetDefault().Save();
            host.Refresh();
        }

        public async Task OpenUriAsync(object uri)
        {
            if (uri is string uriString && !string.IsNullOrEmpty(uriString))
            {
                NLogger.Debug(StringLookup.GetString(668609500));
                // new Uri throws UriFormatException for a non-empty string that is not a valid
                // absolute URI.
                await Launcher.LaunchUriAsync(new Uri(uriString));
            }
        }

        public string PinSelectedApp()
        {
            if (_selectedItem is FolderMenuItem itemViewModel)
            {
                // Returns the name only when Pin reports success; a failed pin gives null, as no
                // selection does.
                if (itemViewModel.Application is ShellItem app && host.Pin(app))
                {
                    return app.Name;
                }
            }

            return null;
        }

        public bool IsSelectedItemApp()
        {
            if (_selectedItem is FolderMenuItem itemViewModel)
            {
                if (itemViewModel.Application is ShellItem app)
                {
                    // Items with children count as folders, so this returns false for them.
                    return !app.HasChildren();
                }
            }

            return false;
        }

        public bool ConfirmUnpinSelectedApp()
        {
            var isRemoved = false;

            if (_selectedItem is FolderMenuItem itemViewModel)
            {
                if (itemViewModel.Application is ShellItem app)
                {
                    // Set before the dialog so the focus that returns when it closes is swallowed
                    // by ViewModelFocus.
                    _refreshAfterDelete = true;
                    // Taken before the dialog so focus goes back to the same row position
                    // afterwards.
                    var index = ListItems.IndexOf(SelectedItem);

                    // isRemoved is true only if the yes action ran before ShowYesNoDialog returned
                    // and Unpin reported success; otherwise the method returns false.
                    _dialogService.ShowYesNoDialog(
                        string.Format(StatusResources.LocalizedText36(), app.Name),
                        string.Format(StatusResources.LocalizedText37(), app.Name),
                        () => isRemoved = host.Unpin(app),
                        null,
                        MessageBoxImage.Question,
                        MessageBoxResult.Yes);

                    ListItemsFocusCommand?.Execute(index);
                }
            }

            return isRemoved;
        }

        public bool IsSelectedAppPinned()
        {
            if (_selectedItem is FolderMenuItem itemViewModel)
            {
                if (itemViewModel.Application is ShellItem app)
                {
                    return host.IsPinned(app);
                }
            }

            return false;
        }

        public void GoBack()
        {
            _navigationService.NavigateBack();
        }

        public void GoBackToHome()
        {
            _navigationService.NavigateBack(typeof(HomeMenuViewModel));
        }

        /// <summary>
        /// Leaves the list for the home menu, as the view asks when the window is deactivated or
        /// before it sends a shortcut to another program.
        /// </summary>
        public void CloseListView()
        {
            GoBackToHome();
        }

        /// <summary>
        /// The settings menu's commands by id. The sources hold no handler for them, so the id is
        /// logged and nothing else is done.
        /// </summary>
        public Task RunCommandAsync(string commandId)
        {
            NLogger.Info("Command " + commandId);
            return Task.CompletedTask;
        }

        public string GetSelectedAppTitle()
        {
            if (_selectedItem is FolderMenuItem itemViewModel)
            {
                if (itemViewModel.Application is ShellItem app)
                {
                    return app.Name;
                }
            }

            // Gives an empty string, not null, when nothing usable is selected, unlike
            // PinSelectedApp.
            return string.Empty;
        }

        #endregion

        #region PRIVATE METHODS

        private static void SetWindowTitle(string title)
        {
            // Does nothing when there is no current application or main window.
            var window = Application.Current?.MainWindow;

            if (window is not null)
            {
                window.Title = title;
            }
        }

        private void SortPinnedPriority()
        {
            // OrderBy is stable, so rows with equal names keep their relative order; rows with a
            // null name sort first.
            var sortedItems = ListItems
                .OfType<FolderMenuItem>()
                .OrderBy(static item => (item.Application as ShellItem)?.Name)
                .ToList();

            // Each item is moved into its slot in turn, and earlier slots are final. Example: [C,
            // A, B] sorts to [A, B, C]. A moves from 1 to 0, giving [A, C, B]. B then moves from 2
            // to 1, giving [A, B, C], and C is already at 2.
            for (var targetIndex = 0; targetIndex < sortedItems.Count; targetIndex++)
            {
                var item = sortedItems[targetIndex];
                var currentIndex = ListItems.IndexOf(item);

                if (currentIndex != targetIndex)
                {
                    ListItems.Move(currentIndex, targetIndex);
                }
            }

            // Raised after all moves so that bindings re-read the whole list.
            OnPropertyChanged(nameof(ListItems));
        }

        private void HideInvalidApps()
        {
            // Runs on the thread-pool thread started by LoadPinnedItemsAsync. It reads ListItems
            // there and posts each removal to the dispatcher instead of removing inline.
            foreach (var itemViewModel in ListItems.OfType<FolderMenuItem>())
            {
                if (itemViewModel.Application is ShellItem app)
                {
                    // Only file and directory kinds are checked on disk; any other kind counts as
                    // valid and is kept.
                    var pathNotFound = app.GetPathKind() switch
                    {
                        PinnedPathKind.File => !File.Exists(app.SourceFileName()),
                        PinnedPathKind.Directory => !Directory.Exists(app.SourceFileName()),
                        _ => false
                    };

                    if (pathNotFound)
                    {
                        NLogger.Warn(app.Name + " : " + app.SourceFileName() + " invalid (Application will be hidden)");

                        // The removal is queued and not awaited, so the loop goes on before the
                        // row leaves the list.
                        _ = DispatcherHelper.Dispatcher.BeginInvoke(() => ListItems.Remove(itemViewModel));
                    }
                }
            }
        }

        private FolderMenuItem CreateListItemViewModel(ShellItem app)
        {
            return new FolderMenuItem(app, host);
        }

        #endregion
    }
}
