/*
 * Backs an open or save-as file dialog on top of the shared file manager view model, configured
 * entirely from navigation parameters in OnNavigatedTo: mode, initial file name, result callback,
 * start folder and filter list. Choosing a filter pushes it to the dialog service, rewrites the
 * save name's extension and re-crawls the current folder with that filter's search pattern.
 * TriggerFileItem and the action button turn the selection or typed name into a full path, hand it
 * to the callback and close the dialog. The commands exist only after OnNavigatedTo has run, so
 * the view model must be navigated to before use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using CommonLib.Extensions;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Resources.Strings;
using FileManagerLib.Services.Interface;
using Microsoft.Extensions.DependencyInjection;

namespace FileManagerLib.ViewModels {
    public class OpenSaveAsDialogViewModel : FileManagerViewModel {
        /// <summary>
        /// Navigation parameter keys read by OnNavigatedTo; callers must use these exact strings.
        /// </summary>
        public const string GetPathParam = "get-path-param";
        public const string DefaultFolderParam = "default-folder-param";
        public const string FileManagerModeParam = "file-manager-mode-param";
        private readonly ObservableCollection<FileFilterItem> _fileFilters = new();

        public const string FileFilterParam = "file-filter-param";
        public const string FileFilterIndexParam = "file-filter-index-param";
        public const string FileNameParam = "file-name-param";
        private FileFilterItem? _selectedFileFilter;

        private string _saveAsFileName = string.Empty;

        /// <summary>
        /// Callback that receives the chosen path; when no GetPathParam is supplied,
        /// ActionButtonCommand stays null and TriggerFileItem does nothing.
        /// </summary>
        private Action<string>? _getPathAction;

        public OpenSaveAsDialogViewModel(IFileManagerService fileExplorerService, IFileManagerDialogService dialogService, INavigationService navigationService, IDriveManagerService driveManagerService)
            : base(fileExplorerService, dialogService, navigationService, driveManagerService) {
        }

        public DelegateCommand? ActionButtonCommand {
            get;
            set;
        }

        public DelegateCommand? CancelCommand {
            get;
            set;
        }

        public DelegateCommand? FileNameFocusCommand {
            get;
            set;
        }

        public ObservableCollection<FileFilterItem> FileFilters {
            get => _fileFilters;
            // Assigning an empty sequence is ignored by FilterValue, so the existing filters stay
            // in place.
            set => FilterValue(value);
        }

        public FileFilterItem? SelectedFileFilter {
            get => _selectedFileFilter;
            set {
                // A null assignment is ignored, so a filter, once chosen, can only be replaced by
                // another filter, never cleared.
                if(value == null) {
                    return;
                }

                _selectedFileFilter = value;

                if(_fileManagerMode == FileManagerMode.SaveDialog) {
                    // Swaps only the extension of the typed name, e.g. "report.txt" with a filter
                    // whose first extension is "pdf" becomes "report.pdf".
                    SaveAsFileName = Path.GetFileNameWithoutExtension(_saveAsFileName) + "." + _selectedFileFilter.Extensions?.FirstOrDefault();
                }

                _dialogService.FileFilterItem = _selectedFileFilter;

                // Re-crawls so the listing reflects the new search pattern, without moving focus
                // to the list items.
                UpdateDirectory(true, false);

                OnPropertyChanged(nameof(FileFilters));
            }
        }

        public string SaveAsFileName {
            get => _saveAsFileName;
            set {
                _saveAsFileName = value;
                OnPropertyChanged(nameof(SaveAsFileName));
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext) {
            CancelCommand = new DelegateCommand(OnCancel);

            // These out arguments write straight into the fields, so mode and initial file name
            // are set before any filter handling below relies on them.
            _ = navigationContext.NavigationParameters?.TryGetValue(FileManagerModeParam, out _fileManagerMode);
            _ = navigationContext.NavigationParameters?.TryGetValue(FileNameParam, out _saveAsFileName!);

            int selectedFilterIndex = 0;

            if(navigationContext.NavigationParameters?.TryGetValue(GetPathParam, out _getPathAction) ?? false) {
                ActionButtonCommand = new DelegateCommand(OnActionButton);
            }

            // The default folder is used only if it is non-empty and exists; otherwise the base
            // view model's current path stays.
            if((navigationContext.NavigationParameters?.TryGetValue(DefaultFolderParam, out string? defaultFolder) ?? false) && !string.IsNullOrEmpty(defaultFolder) && Directory.Exists(defaultFolder)) {
                _currentPath = defaultFolder;
                ParentFolder.Entry.FullPath = _fileManagerService.GetParentPath(_currentPath);
            }

            if(navigationContext.NavigationParameters?.TryGetValue(FileFilterParam, out string? filters) ?? false) {
                var filterList = TransformFilters(filters);

                // A non-empty list selects its first filter, and that setter already refreshes the
                // directory.
                FilterValue(filterList);

                // With no usable filters no setter runs, so the folder must be loaded here.
                if(filterList.Count == 0) {
                    UpdateDirectory(true, _fileManagerMode != FileManagerMode.SaveDialog);
                }

                if(filterList.Count > 0 && (navigationContext.NavigationParameters?.TryGetValue(FileFilterIndexParam, out selectedFilterIndex) ?? false)) {
                    // Out-of-range indexes fall back to the first filter, e.g. index 5 with two
                    // filters selects index 0.
                    selectedFilterIndex = selectedFilterIndex < 0 || selectedFilterIndex >= filterList.Count ? 0 : selectedFilterIndex;

                    SelectedFileFilter = _fileFilters.ElementAt(selectedFilterIndex);
                }
            } else {
                bool focusListItems = _fileManagerMode != FileManagerMode.SaveDialog;

                UpdateDirectory(true, focusListItems);
            }
        }

        /// <summary>
        /// Replaces the filter list and selects its first entry, which through the
        /// SelectedFileFilter setter also refreshes the directory.
        /// </summary>
        private void FilterValue(IEnumerable<FileFilterItem> value) {
            if(value.Any()) {
                _fileFilters.Clear();
                _fileFilters.AddRange(value);
                SelectedFileFilter = _fileFilters.First();

                OnPropertyChanged(nameof(FileFilters));
            }
        }

        /// <summary>
        /// Pairs pipe-separated segments into "label|pattern" items, e.g. "Text|*.txt|All|*.*"
        /// yields "Text|*.txt" and "All|*.*"; a trailing unpaired segment is dropped, since the
        /// loop stops at Length - 1.
        /// </summary>
        private static List<FileFilterItem> TransformFilters(string? filter) {
            if(string.IsNullOrEmpty(filter)) {
                return new();
            }

            var filters = new List<FileFilterItem>();
            string[] filterSplit = filter.Split('|');

            for(int i = 0; i < filterSplit.Length - 1; i += 2) {
                filters.Add(new FileFilterItem(filterSplit[i] + "|" + filterSplit[i + 1]));
            }

            return filters;
        }

        /// <summary>
        /// A null selection passes a null pattern to the service crawl.
        /// </summary>
        protected override IEnumerable<SystemEntry> CrawlFolder() => _fileManagerService.CrawlFolder(_currentPath, _selectedFileFilter?.SearchPattern);

        public override void UpdateDirectory(bool setWindowTitle = true, bool focusListItems = true) {
            // Always passes false for the window title, whatever the caller asks.
            base.UpdateDirectory(false, focusListItems);
        }

        public override void TriggerFileItem() {
            // Open mode passes the selected entry, save mode the typed name, and file manager mode
            // null.
            object? actionButtonParameter = _fileManagerMode switch {
                FileManagerMode.OpenDialog => _selectedItem,
                FileManagerMode.SaveDialog => _saveAsFileName,
                _ => null,
            };

            ActionButtonCommand?.Execute(actionButtonParameter);
        }

        public override void EscapeAction() {
            // In either dialog mode Escape closes with false instead of running the base
            // behaviour.
            if(_fileManagerMode != FileManagerMode.FileManager) {
                _dialogService.CloseDialog(false);
            } else {
                base.EscapeAction();
            }
        }

        public void DisplayFileNameInOpenDialog(SystemEntryViewModel? selected) {
            // Folders or no selection clear the name, so only files fill the name box.
            SaveAsFileName = selected?.Entry.Type == SystemEntryType.File ? selected.Entry.Name : string.Empty;
        }

        private void OnCancel(object obj) {
            _dialogService.CloseDialog(false);
        }

        private void OnActionButton(object fullPath) {
            string path = string.Empty;

            // Open mode takes the entry's full path, while save mode combines the typed name with
            // the current folder.
            if(fullPath is SystemEntryViewModel vm && _fileManagerMode == FileManagerMode.OpenDialog) {
                path = vm.Entry.FullPath;
            } else if(fullPath is string filename && _fileManagerMode == FileManagerMode.SaveDialog) {
                // A name without an extension gets the selected filter's first extension, e.g.
                // "notes" becomes "notes.txt".
                if(string.IsNullOrEmpty(Path.GetExtension(filename))) {
                    filename += "." + SelectedFileFilter?.Extensions?.FirstOrDefault();
                }

                path = Path.Combine(_currentPath, filename);

                // If the user declines to overwrite an existing file, the dialog stays open and
                // the callback is not called.
                if(File.Exists(path) && !_dialogService.ShowYesNoDialog(string.Format(Strings.FileAreadyExistsMessage, filename), Strings.FileAlreadyExistsTitle)) {
                    return;
                }
            }

            // Reached only after the path is resolved and any overwrite is confirmed, so the
            // callback runs before the dialog closes.
            _getPathAction?.Invoke(path);

            _dialogService.CloseDialog(false);
        }
    }
}
