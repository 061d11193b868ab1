using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CommonLib.Extensions;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using FileManagerLib.Extensions;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Resources.Strings;
using FileManagerLib.Services;
using FileManagerLib.Services.Interface;

namespace FileManagerLib.ViewModels
{
    /// <summary>
    /// View model behind the file manager screen. It browses real folders, the drive list and the
    /// recycle bin, keeps the user's sort order, and drives cut, copy, paste, delete, restore and
    /// search over the list items held by the base class.
    /// </summary>
    public class FileManagerViewModel : AbstractBaseMenuViewModel
    {
        protected readonly IFileManagerService _fileManagerService;
        protected readonly IFileManagerDialogService _dialogService;
        protected readonly IDriveManagerService _driveManagerService;

        /// <summary>
        /// Hidden from the debugger's variable view; the same value is visible through
        /// ParentFolder.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private SystemEntryViewModel parentFolder;
        private bool deleteWarningEnabled;
        private bool setFocusOnDrive;
        private bool isItemMoved;
        private bool setFocusParentFolder;
        private bool focusListItemsAfterUpdate;
        private int maxRecycleBinFileSizeMb;

        /// <summary>
        /// Holds either a real folder path or one of the sentinel values UiConstants.RecycleBinPath
        /// and UiConstants.DriveSelectionPath. The IsCurrentPath checks compare against those
        /// sentinels to pick the view.
        /// </summary>
        protected string _currentPath = string.Empty;
        private SortCategory sortCategory;
        private SortOrder sortOrder;
        private string headerTitle;
        /// <summary>
        /// Entries marked by cut or copy. They survive navigation so they can be pasted into
        /// another folder.
        /// </summary>
        private List<SystemEntryViewModel> itemsToTransfer = new List<SystemEntryViewModel>();
        private IEnumerable<SystemEntry> searchResults = Array.Empty<SystemEntry>();
        /// <summary>
        /// Set by a paste and consumed by the next SetItems, which focuses the pasted item and then
        /// clears this value.
        /// </summary>
        private string movedItemFullPath = string.Empty;
        private string currentSearchTerm = string.Empty;
        private Visibility isOpenSaveAsVisible = Visibility.Collapsed;

        // Mode for the file manager: default is "FileManager", other currently includes "OpenFileDialog"
        protected FileManagerMode _fileManagerMode = FileManagerMode.FileManager;

        public FileManagerViewModel(
            IFileManagerService fileExplorerService,
            IFileManagerDialogService dialogService,
            INavigationService navigationService,
            IDriveManagerService driveManagerService) : base(navigationService)
        {
            _fileManagerService = fileExplorerService;
            _dialogService = dialogService;
            _driveManagerService = driveManagerService;

            // The screen opens on the home path. The Go back entry points to its parent.
            string homeDrivePath = _fileManagerService.GetHomePath();
            HeaderTitle = _currentPath = homeDrivePath;
            SystemEntry goBack = CreateGoBack(homeDrivePath);
            ParentFolder = new SystemEntryViewModel(goBack, _fileManagerService, _dialogService);
            // The watcher callback runs off the UI thread; see FileWatcher_Changed.
            _fileManagerService.InitializeFileWatcher(new DelegateCommand(FileWatcher_Changed), homeDrivePath);
            // Sort settings must be loaded before the first UpdateDirectory, because
            // SetItemsBySortingProperties reads them.
            SetSortParameters();
            UpdateDirectory(true, true);
            _driveManagerService.DeviceChangedHandler += DriveManagerServiceOnDeviceChangedHandler;
        }

        #region Properties

        public SystemEntryViewModel ParentFolder
        {
            get { return parentFolder; }
            set => parentFolder = value;
        }

        public string HeaderTitle
        {
            get { return headerTitle; }
            set
            {
                headerTitle = value;
                OnPropertyChanged(nameof(HeaderTitle));
            }
        }

        public string CurrentSearchTerm
        {
            get { return currentSearchTerm; }
            set
            {
                currentSearchTerm = value;
                OnPropertyChanged(nameof(CurrentSearchTerm));
            }
        }

        public Visibility IsOpenSaveAsVisible
        {
            get { return isOpenSaveAsVisible; }
            set
            {
                RaiseAndSetIfChanged(ref isOpenSaveAsVisible, value);
            }
        }

        public FileManagerMode FileManagerMode
        {
            get { return _fileManagerMode; }
        }

        public SystemEntryType? CurrentSelectedEntryType
        {
            get
            {
                if (_selectedItem is SystemEntryViewModel entryViewModel)
                {
                    return entryViewModel.Entry.Type;
                }

                return default(SystemEntryType);
            }
        }

        public bool IsCurrentSelectedEntryValid
        {
            get { return CurrentSelectedEntryType != null && CurrentSelectedEntryType != SystemEntryType.None; }
        }

        #endregion

        /// <summary>
        /// Creates the GoBack item.
        /// </summary>
        /// <param name="path">The path input.</param>
        /// <returns> Returns the created GoBack item.</returns>
        private SystemEntry CreateGoBack(string path) =>
            new SystemEntry(Strings.GoBack, _fileManagerService.GetParentPath(path), SystemEntryType.Directory);

        /// <summary>
        /// Open formatting drive window.
        /// </summary>
        public void ShowFormatDriveWindow()
        {
            try
            {
                if (_selectedItem is SystemEntryViewModel selectedEntry)
                {
                    var entry = selectedEntry.Entry;
                    string fullPath = entry.FullPath;
                    // The first character of the root is taken as the drive letter. An empty or
                    // malformed path makes GetDirectoryRoot throw ArgumentException, which is
                    // caught and logged below.
                    string root = Directory.GetDirectoryRoot(fullPath);
                    char driveChar = root[0];
                    uint driveLetter = DriveManagerService.DriveLetterToUint(driveChar);
                    WindowsApi.OpenFormatDriveWindow(driveLetter);
                }
            }
            catch (ArgumentException ex)
            {
                NLogger.Error(LogMessage.TriggerFileItemFailure, ex, Globals.NLogTag);
            }
        }

        /// <summary>
        /// Show drive selection.
        /// </summary>
        public void ShowDriveSelection(bool forceRefresh = false)
        {
            // Skips a rebuild when the drive list is already shown. A device change or an eject
            // passes forceRefresh to rebuild it anyway.
            if (IsCurrentPathDriveSelection() && !forceRefresh)
            {
                return;
            }

            UpdateDirectoryForDrivesSelection();
            // The sentinel path makes UpdateDirectory and file-watcher refreshes return early
            // while the drive list is shown.
            _currentPath = UiConstants.DriveSelectionPath;
        }

        /// <summary>
        /// Show application settings dialog.
        /// </summary>
        public void ShowApplicationSettingsDialog()
        {
            _dialogService.ShowDialog(typeof(ApplicationSettingsViewModel), Strings.ApplicationSettings);
        }

        /// <summary>
        /// Update the directory.
        /// </summary>
        public virtual void UpdateDirectory(bool setWindowTitle = true, bool focusListItems = true)
        {
            // Sentinel paths are not real folders. The recycle bin and the drive list are rebuilt
            // only by their own Update methods.
            if (IsCurrentPathRecycleBin() || IsCurrentPathDriveSelection())
            {
                return;
            }

            // update the header
            HeaderTitle = _currentPath;
            // Read later in SetItems to decide whether keyboard focus moves into the list.
            focusListItemsAfterUpdate = focusListItems;

            if (setWindowTitle)
            {
                // An empty path shows only the application name as the window title.
                var mainWindowTitle = string.IsNullOrEmpty(_currentPath) ? Strings.KeyFiles : $"{_currentPath} - {Strings.KeyFiles}";
                SetMainWindowTitle(mainWindowTitle);
            }

            try
            {
                // Any crawl failure is logged and reported. The previous list stays on screen.
                var content = CrawlFolder();
                if (content is not null)
                {
                    SetItemsBySortingProperties(content);
                }
            }
            catch (Exception ex)
            {
                NLogger.Error(LogMessage.OpenFolderFailure, ex, Globals.NLogTag);
                _dialogService.ShowGenericMessageBox(Strings.OpenFolderError);
            }
        }

        protected virtual IEnumerable<SystemEntry> CrawlFolder()
        {
            // Virtual so derived modes can supply a different listing for the current path.
            return _fileManagerService.CrawlFolder(_currentPath);
        }

        /// <summary>
        /// Enumerate directory and get all files and folders that contains the search word.
        /// </summary>
        /// <param name="token">Cancellation token for stopping the search.</param>
        /// <param name="search">To get files and folders withing the drive that contains the search word.</param>
        /// <returns>Returns the list of items that contains the search word.</returns>
        public async Task GetSearchResultsAsync(CancellationToken token, string search)
        {
            // Runs on the thread pool. The result is written to searchResults, which Search reads
            // once the wait dialog closes.
            await Task.Run(
                () =>
                {
                    List<SystemEntry> enumerateList = new List<SystemEntry>();
                    try
                    {
                        var fileSystemEntry = _fileManagerService.SearchFolder(
                            _currentPath,
                            search,
                            token);
                        if (!fileSystemEntry.IsNullOrEmpty())
                        {
                            foreach (SystemEntry entry in fileSystemEntry)
                            {
                                // Checked per entry, so a lazily enumerated search stops between
                                // entries when the user cancels.
                                token.ThrowIfCancellationRequested();

                                enumerateList.Add(entry);
                            }
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        NLogger.Info(LogMessage.SearchCancelledLog, Globals.NLogTag);
                        // Rethrown so searchResults keeps its previous value and the wait dialog
                        // sees the cancellation.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Other failures are only logged. searchResults then holds whatever was
                        // collected before the error, possibly nothing.
                        NLogger.Error(LogMessage.SearchFailure + _currentPath, ex, Globals.NLogTag);
                    }

                    searchResults = enumerateList;
                },
                token);
        }

        /// <summary>
        /// Update the directory.
        /// </summary>
        public void UpdateDirectoryForDrivesSelection()
        {
            try
            {
                if (_fileManagerMode == FileManagerMode.FileManager)
                {
                    SetMainWindowTitle(Strings.DriveSelectionTitle + $" - {Strings.KeyFiles}");
                }

                HeaderTitle = Strings.DriveSelectionTitle;
                // Order in the list is hard drives, then cloud drives, with the recycle bin always
                // last.
                IEnumerable<SystemEntryViewModel> enumerateList = _driveManagerService.GetHardDriveList()
                                                                  .Concat(_driveManagerService.GetCloudDriveList())
                                                                  .Concat(new[]
                                                                  {
                                                                      _driveManagerService.GetRecycleBin()
                                                                  });

                if (enumerateList is not null)
                {
                    focusListItemsAfterUpdate = true;
                    SetItems(enumerateList);
                }
            }
            catch (Exception ex)
            {
                NLogger.Error(LogMessage.DriveSelectionFailure, ex, Globals.NLogTag);
                _dialogService.ShowGenericMessageBox(Strings.DriveSelectionErrorMessage);
            }
        }

        /// <summary>
        /// Update the directory.
        /// </summary>
        public void UpdateDirectoryForRecycleBin(string search = null)
        {
            try
            {
                if (_fileManagerMode == FileManagerMode.FileManager)
                {
                    SetMainWindowTitle(Strings.RecycleBinTitle + $" - {Strings.KeyFiles}");
                }

                var containers = _fileManagerService.CrawlRecycleBin(search);
                // A search with no hits shows a message and then reloads the full bin. The
                // recursive call has no search term, so it recurses only once.
                if (!containers.Any() && !string.IsNullOrEmpty(search))
                {
                    _dialogService.ShowGenericMessageBox(string.Format(Strings.NoSearchResultsFor, search));
                    this.UpdateDirectoryForRecycleBin();
                }
                else if (containers is not null)
                {
                    // A null search means the unfiltered bin, so the term is stored as empty.
                    this.CurrentSearchTerm = search ?? string.Empty;
                    this.HeaderTitle = string.IsNullOrEmpty(search) ? Strings.RecycleBinTitle : string.Format(Strings.SearchResultsIn, Strings.RecycleBinTitle);
                    this.SetItemsBySortingProperties(containers);
                }
            }
            catch (Exception ex)
            {
                NLogger.Error(LogMessage.OpenFolderFailure, ex, Globals.NLogTag);
                this._dialogService.ShowGenericMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Applies the saved sort category and order, then groups the result by entry type.
        /// </summary>
        public void SetItemsBySortingProperties(IEnumerable<SystemEntry> content)
        {
            bool isAscending = this.sortOrder == SortOrder.Ascending;
            IEnumerable<SystemEntry> sortedContent;

            switch (this.sortCategory)
            {
                case SortCategory.Name:
                    sortedContent = isAscending
                        ? content.OrderBy(x => x.Name)
                        : content.OrderByDescending(x => x.Name);
                    break;
                case SortCategory.DateModified:
                    sortedContent = isAscending
                        ? content.OrderBy(x => x.LastModified)
                        : content.OrderByDescending(x => x.LastModified);
                    break;
                case SortCategory.ExtensionType:
                    sortedContent = isAscending
                        ? content.OrderBy(x => x.Extension)
                        : content.OrderByDescending(x => x.Extension);
                    break;
                // An unknown category keeps the order the entries came in.
                default:
                    sortedContent = content;
                    break;
            }

            // OrderByDescending is stable, so the name, date or extension order chosen above is
            // kept inside each type group. Groups come in descending enum value of Type.
            SetItems(sortedContent.Select(CreateSystemEntryItemViewModel).OrderByDescending(x => x.Entry.Type));
        }

        /// <summary>
        /// Replaces the list contents, disposes items that left the list, and restores focus to the
        /// previously selected, moved or pasted item.
        /// </summary>
        public override void SetItems(IEnumerable<AbstractBaseMenuItemViewModel> items, MenuListFocus? menuListFocus = null)
        {
            int focusIndex = -1;
            SystemEntryViewModel? curSelected = _selectedItem as SystemEntryViewModel;

            // Fetch disposables that will be removed
            IEnumerable<AbstractBaseMenuItemViewModel> removed = _listItems.Except(items);

            // Dispose items to be removed
            removed.OfType<IDisposable>().ForEach(x => x.Dispose());

            _listItems.Clear();

            // check if folder is empty
            if (!items.Any())
            {
                _listItems.Add(new SystemEntryViewModel(
                    new SystemEntry(Strings.NoItems, string.Empty, SystemEntryType.None),
                    _fileManagerService,
                    _dialogService));
            }

            _listItems.AddRange(items);

            // Set by file-watcher refreshes and by deletions. Both flags are single-shot and are
            // reset here.
            if (setFocusOnDrive || setFocusParentFolder)
            {
                // either focus on the drive item itself or the one from where user came from
                SystemEntryViewModel? item = _listItems.Cast<SystemEntryViewModel>().FirstOrDefault(x => x.Entry.Name == curSelected?.Entry.Name);
                focusIndex = item is not null ? _listItems.IndexOf(item) : 0;
                setFocusOnDrive = false;
                setFocusParentFolder = false;
            }

            // Focus after a paste has priority, since it runs after the name-based match above.
            if (!string.IsNullOrEmpty(movedItemFullPath))
            {
                var item = _listItems.Cast<SystemEntryViewModel>().FirstOrDefault(x => x.Entry.FullPath == movedItemFullPath);
                focusIndex = item is not null ? _listItems.IndexOf(item) : 0;
                movedItemFullPath = string.Empty;
            }

            OnPropertyChanged(nameof(ListItems));

            if (focusListItemsAfterUpdate)
            {
                // An index of -1 means no particular item was chosen.
                ListItemsFocusCommand?.Execute(focusIndex);
            }
        }

        /// <summary>
        /// Settings store the sort category and order as integers, which are cast straight to the
        /// enums.
        /// </summary>
        public void SetSortParameters()
        {
            sortCategory = (SortCategory)Properties.Settings.Default.SortCategory;
            sortOrder = (SortOrder)Properties.Settings.Default.SortOrder;
        }

        /// <summary>
        /// The delete warning and the size limit are read only here. Until this runs they keep
        /// their default values.
        /// </summary>
        public void SetDeleteParameters()
        {
            deleteWarningEnabled = Properties.Settings.Default.IsDeleteWarningEnabled;
            maxRecycleBinFileSizeMb = Properties.Settings.Default.MaxRecycleBinFileSize;
        }

        public void TriggerSelectedItem(SystemEntryViewModel entry)
        {
            _selectedItem = entry;
            TriggerSelectedItem();
        }

        /// <summary>
        /// Update the path base on the selected item.
        /// </summary>
        public override void TriggerSelectedItem()
        {
            // Entries inside the recycle bin are never opened or navigated into.
            if (_selectedItem is not SystemEntryViewModel selectedEntryItem || IsSelectedItemDeleted())
            {
                return;
            }

            var entry = selectedEntryItem.Entry;
            if (entry.IsNavigable)
            {
                UpdateListItem();

                // Opening a folder ends any active search. CancelSearch then reloads the new
                // current path.
                if (searchResults.Any())
                {
                    CancelSearch();
                }
            }
            else if (entry.Type == SystemEntryType.File)
            {
                TriggerFileItem();
            }
        }

        /// <summary>
        /// Update the path for files.
        /// </summary>
        public virtual void TriggerFileItem()
        {
            _selectedItem?.TriggerItem();
        }

        /// <summary>
        /// Update the list box items based on selected item.
        /// </summary>
        public void UpdateListItem()
        {
            if (_selectedItem == null)
            {
                return;
            }

            if (_selectedItem is SystemEntryViewModel itemSelected)
            {
                var entry = itemSelected.Entry;
                if (!entry.IsNavigable)
                {
                    return;
                }

                // when opening a folder within the recycle bin, the RecycleBin path from the old path must be restored
                if (entry.Type == SystemEntryType.RecycleBin)
                {
                    // Directory.Exists rejects the drive-selection sentinel, so the Go back target
                    // is only overwritten with a real folder.
                    if (Directory.Exists(_currentPath))
                    {
                        parentFolder.Entry.FullPath = _currentPath;
                    }

                    _currentPath = entry.FullPath;
                    HeaderTitle = entry.Name;
                    UpdateDirectoryForRecycleBin();
                }
                else
                {
                    _currentPath = entry.FullPath;
                    var fullPath = entry.FullPath;
                    HeaderTitle = fullPath;
                    // The parent is updated before UpdateDirectory so the Go back entry matches
                    // the folder just listed.
                    parentFolder.Entry.FullPath = _fileManagerService.GetParentPath(fullPath);
                    UpdateDirectory(true, true);

                    // The watcher follows the folder only after the listing succeeds or fails. The
                    // recycle bin branch leaves it unchanged.
                    _fileManagerService.UpdateFileWatcherPath(_currentPath);
                }
            }
        }

        /// <summary>
        /// Backspace is pressed.
        /// </summary>
        public void BackspaceAction()
        {
            string previousPath = parentFolder.Entry.FullPath;
            // An empty parent path, or leaving the recycle bin, returns to the drive list.
            if (string.IsNullOrEmpty(previousPath) || IsCurrentPathRecycleBin())
            {
                ShowDriveSelection();
            }
            else if (!Directory.Exists(previousPath))
            {
                // The previous folder has gone, so this falls back to the root of the home drive
                // and tells the user.
                _currentPath = Directory.GetDirectoryRoot(_fileManagerService.GetHomePath());
                _dialogService.ShowGenericMessageBox(string.Format(Strings.FolderNoAccessible, _currentPath));
                parentFolder.Entry.FullPath = _currentPath;
                UpdateDirectory(true, true);
                _fileManagerService.UpdateFileWatcherPath(_currentPath);
            }
            else
            {
                _currentPath = previousPath;
                parentFolder.Entry.FullPath = _fileManagerService.GetParentPath(_currentPath);
                UpdateDirectory(true, true);
                _fileManagerService.UpdateFileWatcherPath(_currentPath);
            }
        }

        /// <summary>
        /// Escape is pressed.
        /// </summary>
        public virtual void EscapeAction()
        {
            if (searchResults.Any())
            {
                CancelSearch();
            }
        }

        /// <summary>
        /// Update the transfer item to be not transferable.
        /// </summary>
        private void MakeItemUntransferable(IEnumerable<SystemEntryViewModel> entries)
        {
            foreach (var entryViewModel in entries)
            {
                entryViewModel.IsCut = false;
            }
        }

        /// <summary>
        /// Update the transfer item to be transferable.
        /// </summary>
        /// <param name="isItemMoved">Determines whether the move from one location to another.</param>
        private void StoreItemsForTransfer(bool isItemMoved)
        {
            itemsToTransfer.Clear();
            // Only selected files and directories are kept. Drives, the recycle bin and the Type
            // None placeholder are never transferred.
            itemsToTransfer.AddRange(_listItems.Cast<SystemEntryViewModel>()
                .Where(
                    x => (x.Entry.Type == SystemEntryType.File || x.Entry.Type == SystemEntryType.Directory) && x.IsContainerSelected));

            // Decides at paste time whether the entries are moved or copied.
            this.isItemMoved = isItemMoved;
        }

        /// <summary>
        /// Set the item to be moved.
        /// </summary>
        public void CutSelectedItem()
        {
            // Cut markers are cleared across the whole list first, so only the new selection shows
            // as cut.
            MakeItemUntransferable(_listItems.Cast<SystemEntryViewModel>());
            StoreItemsForTransfer(true);

            foreach (var entry in itemsToTransfer)
            {
                entry.IsCut = true;
            }
        }

        /// <summary>
        /// Restores an item that exists within the recycle bin.
        /// </summary>
        public void RestoreSelectedItem()
        {
            var recycleBinEntries = _listItems.Cast<SystemEntryViewModel>()
                .Where(x => (x.Entry.Type == SystemEntryType.File || x.Entry.Type == SystemEntryType.Directory) && x.IsContainerSelected);
            if (!recycleBinEntries.Any())
            {
                return;
            }

            foreach (SystemEntryViewModel viewModel in recycleBinEntries)
            {
                // Only entries carrying recycle bin data can be restored. Others in the selection
                // are skipped.
                DeletedSystemEntry? deletedEntry = viewModel.Entry as DeletedSystemEntry;
                if (deletedEntry is null)
                {
                    continue;
                }
                string parentDirectory = _fileManagerService.GetParentPath(deletedEntry.OriginalPath);
                // When the original parent folder no longer exists, the entry goes to the nearest
                // existing ancestor under its own name.
                if (!_fileManagerService.FileSystemEntryExists(parentDirectory, viewModel.Entry.Type))
                {
                    string existingParent = _fileManagerService.GetExistingParentDirectory(deletedEntry.OriginalPath);
                    deletedEntry.OriginalPath = Path.Combine(existingParent, deletedEntry.Name);
                }

                // A unique name keeps the restore from overwriting an entry that now occupies the
                // original path.
                string restorePath = _fileManagerService.GetUniqueName(deletedEntry.OriginalPath, deletedEntry.Type == SystemEntryType.File);
                if (deletedEntry.Type == SystemEntryType.File)
                {
                    _fileManagerService.MoveFile(deletedEntry.FullPath, restorePath);
                }
                else if (deletedEntry.Type == SystemEntryType.Directory)
                {
                    _fileManagerService.MoveDirectory(deletedEntry.FullPath, restorePath);
                }

                // The view model now holds a plain entry at its new location.
                viewModel.Entry = _fileManagerService.RestoreDeletedEntry(deletedEntry, restorePath);
            }

            UpdateDirectoryForRecycleBin();
        }

        /// <summary>
        /// Set the item to be copied.
        /// </summary>
        public void CopySelectedItem()
        {
            // Copying out of the recycle bin is not offered; only cut and restore apply there.
            if (IsCurrentPathRecycleBin())
            {
                return;
            }

            MakeItemUntransferable(_listItems.Cast<SystemEntryViewModel>());
            StoreItemsForTransfer(false);
        }

        /// <summary>
        /// Move the item from one location to another.
        ///
        /// The method checks whether the number of items in container is not null and the current path is not null. If
        /// the move operation is applied, then it moves the item from source location to current path, otherwise it copies
        /// the item from source location to current path.
        /// </summary>
        public async Task PasteItem()
        {
            if (this.itemsToTransfer is null || _currentPath is null)
            {
                return;
            }

            // Pasting into the recycle bin means sending the cut entries to it.
            if (this.IsCurrentPathRecycleBin())
            {
                this.PasteItemInRecycleBin();
                return;
            }

            if (this.isItemMoved)
            {
                // The service returns a path that the next SetItems focuses after the refresh.
                this.movedItemFullPath = await this._fileManagerService.MoveEntriesAsync(this.itemsToTransfer.Select(x => x.Entry), this._currentPath);
            }
            else
            {
                this.movedItemFullPath = await this._fileManagerService.CopyEntriesAsync(this.itemsToTransfer.Select(x => x.Entry), this._currentPath);
            }

            // Transferred entries that came from the recycle bin are turned back into plain
            // entries at their current FullPath.
            this.itemsToTransfer.ForEach(item =>
            {
                SystemEntry entry = item.Entry;
                if (entry is DeletedSystemEntry deletedEntry)
                {
                    item.Entry = this._fileManagerService.RestoreDeletedEntry(deletedEntry, deletedEntry.FullPath);
                }
            });

            this.MakeItemUntransferable(this.itemsToTransfer);

            // A copy keeps the transfer list, so the same entries can be pasted again elsewhere. A
            // move empties it.
            if (this.isItemMoved)
            {
                this.itemsToTransfer.Clear();
            }

            // Refresh the current directory
            UpdateDirectory();
        }

        /// <summary>
        /// Moves the items marked for transfer into the recycle bin.
        /// </summary>
        public void PasteItemInRecycleBin()
        {
            // Only cut entries can be pasted into the bin; copied ones are ignored.
            if (!this.isItemMoved)
            {
                return;
            }

            // filter files and folders only to avoid removing disks and devices
            foreach (SystemEntryViewModel entryViewModel in itemsToTransfer)
            {
                try
                {
                    if (entryViewModel.Entry is DeletedSystemEntry)
                    {
                        break;
                    }

                    // Only files and directories are recycled, never drives or other devices.
                    bool shouldDelete = entryViewModel.Entry.Type switch
                    {
                        SystemEntryType.Directory or SystemEntryType.File => true,
                        _ => false
                    };

                    if (shouldDelete)
                    {
                        this._fileManagerService.DeleteFileSystemEntry(
                            entryViewModel.Entry.FullPath,
                            DeleteOption.MoveToRecycleBin);
                    }
                }
                catch (Exception)
                {
                }
            }

            this.MakeItemUntransferable(this.itemsToTransfer);
            this.itemsToTransfer.Clear();

            this.UpdateDirectoryForRecycleBin();
        }

        /// <summary>
        /// Starts the rename process of the currently selected item
        /// </summary>
        public void RenameItem()
        {
            if (IsCurrentPathDriveSelection() || IsCurrentPathRecycleBin() || _selectedItem is not SystemEntryViewModel selectedSystemEntryView)
            {
                return;
            }
            // The entry type is passed so the rename command knows whether it renames a file or a
            // folder.
            selectedSystemEntryView?.RenameCommand?.Execute(selectedSystemEntryView.Entry.Type);
        }

        /// <summary>
        /// Opens a file to be opened with another application
        /// </summary>
        public void ShowOpenWithDialog()
        {
            if (_selectedItem != null && _selectedItem is SystemEntryViewModel myHandle && myHandle.IsEntryAFile())
            {
                WindowsApi.ShowOpenWithDialog(myHandle.Entry.FullPath);
            }
        }

        /// <summary>
        /// Create a new folder.
        /// </summary>
        public void CreateNewDirectory()
        {
            string newDirectory = _fileManagerService.CreateNewDirectory(_currentPath);
            if (!string.IsNullOrEmpty(newDirectory))
            {
                string name = Path.GetFileNameWithoutExtension(newDirectory);
                SystemEntryViewModel folder = new SystemEntryViewModel(new SystemEntry(name, newDirectory, SystemEntryType.NewDirectory), _fileManagerService, _dialogService);
                // The new folder is inserted just after the selection, or at the top when nothing
                // is selected.
                int index = _selectedItem is not null ? _listItems.IndexOf(_selectedItem) + 1 : 0;
                AddItem(folder, index);
            }
        }

        /// <summary>
        /// Delete the selected item(s).
        /// </summary>
        public void HandleSelectedItemDeletion(bool isPermanentDelete = false)
        {
            // Permanent delete always asks first. The recycle-bin warning depends on the user
            // setting loaded by SetDeleteParameters.
            List<SystemEntryViewModel> entries = _listItems.OfType<SystemEntryViewModel>().Where(x => x.IsContainerSelected).ToList();
            if (!entries.Any())
            {
                return;
            }

            int itemCount = _listItems.Count - 1;
            int lastEntryIndex = _listItems.IndexOf(entries.Last());
            // Picks the item to focus after removal. With 10 items (itemCount 9) and 3 selected,
            // if the last selected is at 9, focus goes to 9 - 3 = 6. If it is at 4, focus goes to
            // 5. A negative result becomes 0.
            int index = lastEntryIndex == itemCount ? itemCount - entries.Count : lastEntryIndex + 1;
            if (index < 0)
            {
                index = 0; // if there are no more remaining items
            }

            AbstractBaseMenuItemViewModel entryViewModel = _listItems.ElementAt(index);
            if (isPermanentDelete)
            {
                ShowPermanentDeleteWarning(() => DeleteEntries(entries, entryViewModel, DeleteOption.PermanentlyDelete), entries);
            }
            else if (deleteWarningEnabled)
            {
                ShowMovingToRecycleBinWarning(() => this.AttemptToSendToRecycleBin(entries, entryViewModel), entries);
            }
            else
            {
                AttemptToSendToRecycleBin(entries, entryViewModel);
            }
        }

        /// <summary>
        /// Delete the selected item(s) in the recycle bin.
        /// </summary>
        public void HandleRecycleBinItemDeletion(bool isEmptyRecycleBin = false)
        {
            List<SystemEntryViewModel> entries = _listItems.OfType<SystemEntryViewModel>()
                .Where(x => x.IsContainerSelected || isEmptyRecycleBin).ToList();
            if (!entries.Any())
            {
                return;
            }

            int itemCount = _listItems.Count - 1;
            int index = _listItems.IndexOf(entries.Last()) == itemCount ? itemCount - entries.Count : _listItems.IndexOf(entries.Last()) + 1;
            if (index < 0)
            {
                index = 0; // if there are no more remaining items
            }

            AbstractBaseMenuItemViewModel entryViewModel = _listItems.ElementAt(index);
            this.ShowPermanentDeleteWarning(() => this.DeleteEntries(entries, entryViewModel, DeleteOption.PermanentlyDelete), entries);
            UpdateDirectoryForRecycleBin();
        }

        /// <summary>
        /// Attempts to delete the selected entries. If an UnauthorizedAccessException occurs during the process of deleting, the process stops.
        ///
        /// Calls DeleteEntries once done.
        ///
        /// Informs the user if an UnauthorizedAccessException has been triggered.
        /// </summary>
        /// <param name="selectedEntries">Selected entries</param>
        /// <param name="updatedPosition">The state of the list after the deletion</param>
        private void AttemptToSendToRecycleBin(IEnumerable<SystemEntryViewModel> selectedEntries, AbstractBaseMenuItemViewModel updatedPosition)
        {
            try
            {
                // If any one entry exceeds the limit, the whole selection is offered for permanent
                // deletion instead of recycling.
                bool containsEntryTooBig =
                    selectedEntries.Any(currEntry => IsItemTooBigForRecycleBin(currEntry.Entry));
                if (containsEntryTooBig)
                {
                    ShowItemTooBigForRecycleBinWarning(() => DeleteEntries(selectedEntries, updatedPosition, DeleteOption.PermanentlyDelete), selectedEntries);
                }
                else
                {
                    DeleteEntries(selectedEntries, updatedPosition, DeleteOption.MoveToRecycleBin);
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                NLogger.Debug(LogMessage.FolderOrFileDeleteFailurePath + ex.Message, Globals.NLogTag);
                _dialogService.ShowGenericMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the selected entries based on selected options.
        /// </summary>
        /// <param name="selectedEntries">Selected entries</param>
        /// <param name="updatedPosition">The state of the list</param>
        /// <param name="options">Delete option</param>
        private void DeleteEntries(IEnumerable<SystemEntryViewModel> selectedEntries, AbstractBaseMenuItemViewModel updatedPosition, DeleteOption options)
        {
            // Each failure is logged and the loop continues, so one locked entry does not stop the
            // rest.
            foreach (SystemEntryViewModel item in selectedEntries.ToList())
            {
                SystemEntry entry = item.Entry;
                try
                {
                    bool shouldDelete = entry.Type switch
                    {
                        SystemEntryType.Directory or SystemEntryType.File => true,
                        _ => false
                    };

                    if (shouldDelete)
                    {
                        _fileManagerService.DeleteFileSystemEntry(entry.FullPath, options);
                    }
                }
                catch (Exception ex)
                {
                    NLogger.Error(LogMessage.FolderOrFileDeleteFailurePath, ex, Globals.NLogTag);
                }
            }

            // The focus flag is set before RemoveItems so the resulting list update restores focus
            // by name.
            setFocusParentFolder = true;
            RemoveItems(selectedEntries, updatedPosition);
        }

        /// <summary>
        /// Verifies whether the file within the archived items.
        /// </summary>
        public bool IsSelectedItemArchive()
        {
            return _selectedItem is SystemEntryViewModel item && _fileManagerService.IsArchive(item.Entry.FullPath);
        }

        /// <summary>
        /// Check if the current item is too big.
        /// </summary>
        /// <param name="entry">The entry to check against the recycle bin size limit.</param>
        /// <returns>Returns true if the current item is too large, false if otherwise.</returns>
        public bool IsItemTooBigForRecycleBin(SystemEntry entry)
        {
            // Anything that is not a file is sized as a folder. The comparison is strict: with a
            // limit of 500 MB, an entry of exactly 500 MB can still be recycled, but one of 501 MB
            // cannot.
            bool result = entry.Type == SystemEntryType.File
                ? _fileManagerService.GetFileSizeInMb(entry.FullPath) > maxRecycleBinFileSizeMb
                : _fileManagerService.GetFolderSizeInMb(entry.FullPath) > maxRecycleBinFileSizeMb;

            return result;
        }

        public bool IsSelectedItemFavorite()
        {
            return _selectedItem is SystemEntryViewModel item && item.Entry.IsEntryFavorite;
        }

        /// <summary>
        /// Opens a warning that the item selected will be moved to the recycle bin directory
        /// </summary>
        /// <param name="deleteAction">The method to be called when the user confirms</param>
        /// <param name="entries">The entries to be deleted</param>
        /// <returns>Returns a boolean for whether the user wants to delete the item</returns>
        public bool ShowMovingToRecycleBinWarning(Action deleteAction, IEnumerable<SystemEntryViewModel> entries)
        {
            // One entry names its type in lower case. Several entries show only their count.
            string message = entries.Count() == 1
                ? string.Format(
                    Strings.DeleteItemMessage,
                    entries.ElementAt(0).Entry.Type.ToDisplayString().ToLower())
                : string.Format(
                    Strings.DeleteMultipleItemsMessage,
                    entries.Count().ToString());

            string caption = entries.Count() == 1
                ? string.Format(
                    Strings.DeleteItemTitle,
                    entries.ElementAt(0).Entry.Type.ToDisplayString().ToLower())
                : Strings.DeleteMultipleItemsTitle;

            var result = _dialogService.ShowYesNoDialog(message, caption, deleteAction);

            return result;
        }

        /// <summary>
        /// Opens a warning showing that an item is above the threshold
        /// </summary>
        /// <param name="permanentDelete">The method to be called when the item is marked as too big</param>
        /// <param name="entries">The entries to be deleted</param>
        /// <returns>Returns a boolean for whether the user wants to delete the item</returns>
        public bool ShowItemTooBigForRecycleBinWarning(Action permanentDelete, IEnumerable<SystemEntryViewModel> entries)
        {
            string message = entries.Count() == 1
                ? string.Format(
                    Strings.ItemTooBigToRecycleMessage,
                    entries.ElementAt(0).Entry.Type.ToDisplayString())
                : string.Format(
                    Strings.MultipleItemsTooBigToRecycle,
                    entries.Count().ToString());

            string caption = entries.Count() == 1
                ? string.Format(
                    Strings.DeleteItemTitle,
                    entries.ElementAt(0).Entry.Type.ToDisplayString())
                : Strings.DeleteMultipleItemsTitle;

            var result = _dialogService.ShowYesNoDialog(message, caption, permanentDelete);

            return result;
        }

        /// <summary>
        /// Opens a warning that the current item is about to be permanently deleted
        /// </summary>
        /// <param name="permanentDelete">The method to be called when the item is permanently deleted</param>
        /// <param name="entries">The entries to be deleted</param>
        /// <returns>Returns a boolean for whether the user wants to delete the item</returns>
        public bool ShowPermanentDeleteWarning(Action permanentDelete, IEnumerable<SystemEntryViewModel> entries)
        {
            string message = entries.Count() == 1
                ? string.Format(
                    Strings.ItemPermanentDeleteMessage,
                    entries.ElementAt(0).Entry.Type.ToDisplayString().ToLower())
                : string.Format(
                    Strings.MultipleItemsPermanentDelete,
                    entries.Count().ToString());

            string caption = entries.Count() == 1
                ? string.Format(
                    Strings.DeleteItemTitle,
                    entries.ElementAt(0).Entry.Type.ToDisplayString())
                : Strings.DeleteMultipleItemsTitle;

            var result = _dialogService.ShowYesNoDialog(message, caption, permanentDelete);

            return result;
        }

        /// <summary>
        /// Open search dialog with initialized value in search box.
        /// </summary>
        public void ShowSearchDialog()
        {
            if(IsCurrentPathDriveSelection())
            {
                return;
            }

            // The dialog gets commands to run and cancel the search, and the last term to prefill
            // the box.
            _dialogService.ShowDialog(typeof(FileManagerSearchItemViewModel), Strings.Search, new NavigationParameters
            {
                { Constants.SearchCommand, new DelegateCommand(OnSearch) },
                { Constants.SearchText, CurrentSearchTerm },
                { Constants.CancelSearchCommand, new DelegateCommand(CancelSearch)},
            }, SizeToContent.WidthAndHeight, WindowStartupLocation.CenterOwner);
        }

        /// <summary>
        /// Initiate search process and update the list item.
        /// </summary>
        /// <param name="search"></param>
        public void Search(string search)
        {
            if (string.IsNullOrEmpty(search) || IsCurrentPathDriveSelection())
            {
                return;
            }

            // The recycle bin is filtered synchronously, without the wait dialog.
            if (IsCurrentPathRecycleBin())
            {
                UpdateDirectoryForRecycleBin(search);
            }
            else if (_dialogService.ShowCancellablePleaseWaitDialog(
                Strings.PleaseWaitSearch,
                async (CancellationToken token) => await GetSearchResultsAsync(token, search),
                string.Format(Strings.SearchingIn, Path.GetFileName(_currentPath))))
            {
                if (searchResults.Any())
                {
                    CurrentSearchTerm = search;
                    CreateSearchList(searchResults);
                }
                else
                {
                    _dialogService.ShowGenericMessageBox(string.Format(Strings.NoSearchResultsFor, search));
                    UpdateDirectory();
                }
            }
            else
            {
                UpdateDirectory();
            }
        }

        /// <summary>
        /// Cancel search.
        /// </summary>
        public void CancelSearch()
        {
            CurrentSearchTerm = string.Empty;
            // Clearing the results also stops TriggerSelectedItem and EscapeAction from calling
            // CancelSearch again.
            searchResults = Array.Empty<SystemEntry>();

            if (IsCurrentPathRecycleBin())
            {
                UpdateDirectoryForRecycleBin();
            }
            else
            {
                UpdateDirectory();
            }
        }

        /// <summary>
        /// Creates a list of the search results.
        /// </summary>
        /// <param name="systemEntries">List of files and folders within the current path and the files and folders that contains the search word.</param>
        private void CreateSearchList(IEnumerable<SystemEntry> systemEntries)
        {
            HeaderTitle = string.Format(Strings.SearchResultsIn, _currentPath);
            SetMainWindowTitle(string.Format(Strings.SearchResultsIn, Path.GetFileName(_currentPath)));
            SetItemsBySortingProperties(searchResults);
        }

        /// <summary>
        /// Checks whether the current path is the recycle bin path.
        /// </summary>
        /// <returns> Returns true if path is in the recycle bin path, false if otherwise. </returns>
        public bool IsCurrentPathRecycleBin()
        {
            // An exact, case-sensitive comparison against the sentinel value.
            var result = string.Equals(_currentPath, UiConstants.RecycleBinPath);
            return result;
        }

        /// <summary>
        /// Checks whether the current path is the drive selection path.
        /// </summary>
        /// <returns> Returns true if path is in the drive selection path, false if otherwise. </returns>
        public bool IsCurrentPathDriveSelection()
        {
            var result = string.Equals(_currentPath, UiConstants.DriveSelectionPath);
            return result;
        }

        /// <summary>
        /// Checks whether the selected item is a DeletedSystemEntry.
        /// </summary>
        public bool IsSelectedItemDeleted()
        {
            var result = _selectedItem is SystemEntryViewModel item && item.Entry is DeletedSystemEntry;
            return result;
        }

        /// <summary>
        /// User selection on the list box.
        /// </summary>
        public override void ViewModelFocus()
        {
            if (_selectedItem == null)
            {
                base.ViewModelFocus();
            }
            else
            {
                // Focus returns to the selected item's position instead of the default.
                base.ViewModelFocus(ListItems.IndexOf(_selectedItem));
            }
        }

        /// <summary>
        /// Set window's title to new title.
        /// </summary>
        /// <param name="title"> New title to set. </param>
        private static void SetMainWindowTitle(string title)
        {
            // Without a main window, for example when shown inside another host, the title is left
            // unchanged.
            if (Application.Current?.MainWindow is Window window)
            {
                window.Title = title;
            }
        }

        /// <summary>
        /// Opens a window to see the details of the selected item.
        /// </summary>
        public void OpenMenuItemPropertiesWindow()
        {
            if (_selectedItem is SystemEntryViewModel item)
            {
                string path = item.Entry.FullPath;
                if (!string.IsNullOrEmpty(path))
                {
                    bool isSuccessful = WindowsApi.OpenFileProperties(path);
                    if (!isSuccessful)
                    {
                        _dialogService.ShowGenericMessageBox(Strings.PropertiesDialogError);
                    }
                }
            }
        }

        /// <summary>
        /// Spawns a DirectBraille process with the selected item
        /// </summary>
        public void OpenMenuItemIndexDirectBraille(string exePath)
        {
            if (_selectedItem is SystemEntryViewModel item)
            {
                string path = item.Entry.FullPath;
                if (!string.IsNullOrEmpty(path))
                {
                    // Both the program path and the item path are quoted so paths with spaces
                    // reach the process as single arguments.
                    bool isSuccessful = WindowsApi.ShellExecuteOpen("\"" + exePath + "\"", "\"" + path + "\"");
                    if (!isSuccessful)
                    {
                        _dialogService.ShowGenericMessageBox(Strings.DirectBrailleGenericDialogError);
                    }
                }
            }
        }

        /// <summary>
        /// Attempts to eject the selected USB drive
        /// </summary>
        public void EjectDrive()
        {
            if (_selectedItem is SystemEntryViewModel item)
            {
                string path = item.Entry.FullPath;
                if (!_driveManagerService.TryEjectDrive(path))
                {
                    _dialogService.ShowGenericMessageBox(Strings.EjectDriveFailed);
                }
                else
                {
                    _dialogService.ShowGenericMessageBox(string.Format(Strings.EjectSuccess, item.Entry.Name));
                    // Forced, because the drive list is usually already shown and would otherwise
                    // be skipped.
                    ShowDriveSelection(true);
                }
            }
        }

        /// <summary>
        /// Checks whether the drive of the selected item is removable.
        /// </summary>
        /// <returns>True if is removable, false if otherwise.</returns>
        public bool IsSelectedDriveRemovable()
        {
            return _selectedItem is SystemEntryViewModel viewModel && _driveManagerService.IsDriveRemovable(viewModel.Entry.FullPath);
        }

        /// <summary>
        /// Checks whether the drive of the selected item is a file.
        /// </summary>
        /// <returns>True if is a file, false if otherwise.</returns>
        public bool IsSelectedEntryAFile()
        {
            return _selectedItem is SystemEntryViewModel viewModel && viewModel.IsEntryAFile();
        }

        #region Event handler

        /// <summary>
        /// Update the file explorer according to the changes of the current viewing directory.
        /// </summary>
        /// <param name="obj"></param>
        private void FileWatcher_Changed(object obj)
        {
            // File-watcher events arrive off the UI thread. The flag makes the refresh keep focus
            // on the selected item by name.
            setFocusOnDrive = true;
            // BeginInvoke queues the refresh without blocking the watcher thread.
            DispatcherHelper.Dispatcher.BeginInvoke(() => UpdateDirectory());
        }

        /// <summary>
        /// Start listening to the changed of the USB.
        /// Update drive List.
        /// </summary>
        /// <param name="sender"> The object sender. </param>
        /// <param name="e"> The event parameter. </param>
        private void DriveManagerServiceOnDeviceChangedHandler(object sender, EventArgs e)
        {
            // Device changes only rebuild the list while the drive list is shown. Invoke runs the
            // rebuild on the UI thread and waits for it.
            if (IsCurrentPathDriveSelection())
            {
                NLogger.Debug(LogMessage.DeviceChangedLog, Globals.NLogTag);
                DispatcherHelper.Dispatcher.Invoke(() => ShowDriveSelection(true));
            }
        }

        #endregion

        /// <summary>
        /// Creates a new SystemEntry ViewModel
        /// </summary>
        /// <param name="systemEntry"></param>
        /// <returns></returns>
        private SystemEntryViewModel CreateSystemEntryItemViewModel(SystemEntry systemEntry) => new(systemEntry, _fileManagerService, _dialogService);

        /// <summary>
        /// Event handler for searching the current path for a term
        /// </summary>
        /// <param name="obj"></param>
        private void OnSearch(object obj)
        {
            Search(obj as string);
        }
    }
}
