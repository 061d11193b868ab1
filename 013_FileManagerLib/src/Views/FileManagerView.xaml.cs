/*
 * Code-behind for a file manager user control that turns keyboard, mouse and context-menu input
 * into calls on the FileManagerViewModel it reads from DataContext. On Loaded it builds three
 * context menus (for entries, for the recycle bin and for drives), adds an Alt+Enter binding and
 * subscribes its key and mouse handlers; Unloaded clears the menus and unsubscribes the handlers.
 * When the list's context menu is about to open, the handler picks the menu that matches the
 * current location, rebuilds its items only when the cached entry type, dialog mode or eject flag
 * has changed, and then opens it itself. Menu items come from ContextMenuBuilder chains whose
 * callbacks go either to the view model or to local copy, cut, paste, delete and sort handlers,
 * which announce their results through UI Automation.
 */
using CommonLib.Builders.ContextMenu;
using CommonLib.Helpers;
using CommonLib.Resources;
using CommonLib.Utils;
using CommonLib.Views;
using FileManagerLib.Extensions;
using FileManagerLib.Helpers;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Resources.Shortcuts;
using FileManagerLib.Resources.Strings;
using FileManagerLib.ViewModels;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
#pragma warning disable IDE0005 // needed in GenerateContectMenu functions
using System.Windows.Threading;

using ContextMenu = System.Windows.Controls.ContextMenu;
using strings = CommonLib.Resources.strings;

namespace FileManagerLib.Views
{
    public partial class FileManagerView : UserControl
    {
        /// <summary>
        /// Re-reads DataContext on each access and yields null when the context is not a
        /// FileManagerViewModel, so the handlers below check it before use instead of caching it.
        /// </summary>
        private FileManagerViewModel? FileManagerVM => DataContext as FileManagerViewModel;
        /// <summary>
        /// Kept so the peer created for this control can be held after OnCreateAutomationPeer
        /// returns.
        /// </summary>
        private FileManagerAutomationPeer? _automationPeer;
        /// <summary>
        /// Menu for ordinary entries; its EntryType (and Mode) decide whether
        /// GenerateContextMenuItems must rebuild it.
        /// </summary>
        private FileManagerContextMenu? _fileManagerContextMenu;
        /// <summary>
        /// Menu shown while the current path is the recycle bin; its items are built once on load
        /// and are not rebuilt per selection.
        /// </summary>
        private BaseContextMenu? _trashBinContextMenu;
        /// <summary>
        /// Menu shown in drive selection; EntryType and AllowEjecting cache which items it
        /// currently holds.
        /// </summary>
        private DriveManagerContextMenu? _driveManagerContextMenu;
        /// <summary>
        /// Alt+Enter binding that opens the properties window; kept in a field so Unloaded can
        /// remove exactly this instance.
        /// </summary>
        private KeyBinding? _propertyCOmmand;
        /// <summary>
        /// Dialog mode captured on load and passed to the entry menu's constructor.
        /// </summary>
        private FileManagerMode? _fileManagerMode;

        public FileManagerView()
        {
            // Must run before anything touches SystemEntryList or other named XAML elements.
            InitializeComponent();

            // Setup is deferred to Loaded because DataContext, and so the view model, may not be
            // set yet inside the constructor.
            Loaded += FileManagerView_OnLoaded;
            Unloaded += FileManagerView_OnUnloaded;
        }


        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Stores the new peer in _automationPeer as well as returning it to WPF.
            _automationPeer = new FileManagerAutomationPeer(this);
            return _automationPeer;
        }

        private void FileManagerView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Without a view model, nothing is built or subscribed, so the menus stay null and
            // every null check elsewhere takes its early exit.
            if (FileManagerVM == null)
            {
                return;
            }

            _fileManagerMode = FileManagerVM.FileManagerMode;
            // The command ignores its parameter and forwards to the view model's properties
            // window, the same action as the Properties menu item.
            _propertyCOmmand = new KeyBinding(new DelegateCommand(_ =>
            {
                FileManagerVM.OpenMenuItemPropertiesWindow();
            }), new KeyGesture(Key.Enter, ModifierKeys.Alt));
            InputBindings.Add(_propertyCOmmand);
            // Menus are created before the Generate calls because those methods return early when
            // their target menu field is null.
            _fileManagerContextMenu = new FileManagerContextMenu(_fileManagerMode);
            _trashBinContextMenu = new BaseContextMenu();
            // Opened is used to adjust the New Folder item to the search state; Closed hands the
            // list back to the entry menu.
            _trashBinContextMenu.Opened += OnTrashBinContextMenu_Opened;
            _trashBinContextMenu.Closed += OnTrashBinContextMenu_Closed;
            _driveManagerContextMenu = new DriveManagerContextMenu();
            // Replaces default context-menu opening so the menu can be chosen per location and
            // rebuilt just before it shows.
            SystemEntryList.ContextMenuOpening += ListView_cblSystemEntryList_ContextMenuOpening;
            // The three menus are filled in fixed order; the entry menu is also assigned to
            // SystemEntryList here as the starting menu.
            GenerateDirectoryContextMenu();
            GenerateTrashBinContextMenu();
            GenerateDriveManagerContextMenu();
            // Ctrl+N is handled on KeyUp while the other shortcuts are handled on KeyDown.
            KeyDown += OnKeyDown;
            KeyUp += Global_KeyUp;
            MouseDoubleClick += OnMouseDoubleClick;
        }

        private void FileManagerView_OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Undoes Loaded step by step; since WPF may raise Loaded again after Unloaded,
            // everything torn down here is rebuilt there.
            InputBindings.Remove(_propertyCOmmand);
            _propertyCOmmand = null;

            if (_fileManagerContextMenu != null)
            {
                // Clearing items releases the builder-created items, whose commands hold lambdas
                // that reference the view model.
                _fileManagerContextMenu.Items.Clear();
                _fileManagerContextMenu = null;
            }
            if (_trashBinContextMenu != null)
            {
                _trashBinContextMenu.Items.Clear();
                // Detached before the field is nulled so the menu no longer calls back into this
                // view.
                _trashBinContextMenu.Opened -= OnTrashBinContextMenu_Opened;
                _trashBinContextMenu.Closed -= OnTrashBinContextMenu_Closed;
                _trashBinContextMenu = null;
            }
            if (_driveManagerContextMenu != null)
            {
                _driveManagerContextMenu.Items.Clear();
                _driveManagerContextMenu = null;
            }
            // Same handlers as subscribed in Loaded; unsubscribing keeps a reloaded control from
            // receiving each event twice.
            SystemEntryList.ContextMenuOpening -= ListView_cblSystemEntryList_ContextMenuOpening;
            KeyDown -= OnKeyDown;
            KeyUp -= Global_KeyUp;
            MouseDoubleClick -= OnMouseDoubleClick;
        }

        //Generate the context menu items for Directories
        private void GenerateDirectoryContextMenu()
        {
            // SystemEntryList is also checked because the menu is assigned to it at the end.
            if (FileManagerVM == null || _fileManagerContextMenu == null || SystemEntryList == null)
            {
                return;
            }

            // Marks the menu as built for directories, so GenerateContextMenuItems skips a rebuild
            // while a directory (or nothing, which counts as Directory) stays selected.
            _fileManagerContextMenu.EntryType = SystemEntryType.Directory;

            // Open and Save dialogs get the reduced dialog menu; any other mode, including
            // FileManager, gets the full default entry menu.
            List<Control> itemsToAdd = FileManagerVM.FileManagerMode switch
            {
                FileManagerMode.OpenDialog or FileManagerMode.SaveDialog => GenerateOpenSaveDialogContextMenu(),
                _ => GenerateDefaultSystemEntryContextMenu()
            };

            // Items are appended, not replacing existing ones, so this relies on the freshly
            // created, empty menu from Loaded.
            itemsToAdd.ForEach(item => _fileManagerContextMenu.Items.Add(item));

            SystemEntryList.ContextMenu = _fileManagerContextMenu;
        }

        //Generate the Context menu, depending on the system entry type
        private List<Control> GenerateContextMenu(SystemEntryType systemEntryType, FileManagerMode? fileManagerMode)
        {
            // True only for a set mode other than FileManager. Example: mode null gives false,
            // mode SaveDialog gives true.
            bool openSaveDialog = fileManagerMode.HasValue
                                 && fileManagerMode != FileManagerMode.FileManager;

            // A dialog mode overrides the entry type. Otherwise File gives the file menu, None
            // (blank area) gives the paste and new folder menu, and Directory, Drive or any other
            // type gives the default menu.
            List<Control> controlItems = openSaveDialog
                ? GenerateOpenSaveDialogContextMenu()
                : systemEntryType switch
                {
                    SystemEntryType.File => GenerateFileContextMenu(),
                    SystemEntryType.None => GenerateNoneSystemEntryContextMenu(),
                    _ => GenerateDefaultSystemEntryContextMenu()
                };

            return controlItems;
        }

        /// <summary>
        /// Dialog menu: creating folders, sorting, drives, properties and going up a level, with no
        /// copy, paste, rename or delete items.
        /// </summary>
        public List<Control> GenerateOpenSaveDialogContextMenu()
        {
            if (FileManagerVM == null)
            {
                // An empty list leaves the target menu with no items rather than failing.
                return [];
            }

            return new ContextMenuBuilder()
                    .AddNewFolderItem(FileManagerVM.CreateNewDirectory)
                    .AddSortingMenuItem(OnMenuItem_Sort_Click, SortPropertyHelper.IsSortPropertySelected)
                    .AddDriveSelectionItem(() => FileManagerVM.ShowDriveSelection())
                    .AddPropertiesItem(FileManagerVM.OpenMenuItemPropertiesWindow)
                    .AddGoBackALevelItem(FileManagerVM.BackspaceAction)
                    .AddSeparator()
                    .Build();
        }

        /// <summary>
        /// Menu for when no entry is targeted: offers paste, search and settings but no per-item
        /// actions such as copy, rename, delete or properties.
        /// </summary>
        public List<Control> GenerateNoneSystemEntryContextMenu()
        {
            if (FileManagerVM == null)
            {
                return [];
            }

            // Paste is async, so the item callback awaits OnMenu_Paste_Click, which announces only
            // after the paste finishes.
            return new ContextMenuBuilder()
                    .AddNewFolderItem(FileManagerVM.CreateNewDirectory)
                    .AddPasteItem(async () => await OnMenu_Paste_Click())
                    .AddSearchItem(FileManagerVM.ShowSearchDialog)
                    .AddSortingMenuItem(OnMenuItem_Sort_Click, SortPropertyHelper.IsSortPropertySelected)
                    .AddDriveSelectionItem(() => FileManagerVM.ShowDriveSelection())
                    .AddApplicationSettingsItem(FileManagerVM.ShowApplicationSettingsDialog)
                    .AddGoBackALevelItem(FileManagerVM.BackspaceAction)
                    .AddSeparator()
                    .Build();
        }

        /// <summary>
        /// Same as the default entry menu plus an Open With item, which only files get.
        /// </summary>
        public List<Control> GenerateFileContextMenu()
        {
            if (FileManagerVM == null)
            {
                return [];
            }

            return new ContextMenuBuilder()
                    .AddNewFolderItem(FileManagerVM.CreateNewDirectory)
                    .AddCopyItem(OnMenu_Copy_Click)
                    .AddPasteItem(async () => await OnMenu_Paste_Click())
                    .AddCutItem(OnMenu_Cut_Click)
                    .AddSearchItem(FileManagerVM.ShowSearchDialog)
                    .AddRenameItem(() => FileManagerVM.RenameItem())
                    .AddDeleteItem(() => DeleteSelectedItem(false))
                    .AddOpenWithItem(FileManagerVM.ShowOpenWithDialog)
                    .AddSortingMenuItem(OnMenuItem_Sort_Click, SortPropertyHelper.IsSortPropertySelected)
                    .AddDriveSelectionItem(() => FileManagerVM.ShowDriveSelection())
                    .AddApplicationSettingsItem(() => FileManagerVM.ShowApplicationSettingsDialog())
                    .AddPropertiesItem(FileManagerVM.OpenMenuItemPropertiesWindow)
                    .AddGoBackALevelItem(FileManagerVM.BackspaceAction)
                    .AddSeparator()
                    .Build();
        }

        /// <summary>
        /// Used for directories, drives and any entry type not matched explicitly in
        /// GenerateContextMenu.
        /// </summary>
        public List<Control> GenerateDefaultSystemEntryContextMenu()
        {
            if (FileManagerVM == null)
            {
                return [];
            }

            return new ContextMenuBuilder()
                    .AddNewFolderItem(FileManagerVM.CreateNewDirectory)
                    .AddCopyItem(OnMenu_Copy_Click)
                    .AddPasteItem(async () => await OnMenu_Paste_Click())
                    .AddCutItem(OnMenu_Cut_Click)
                    .AddSearchItem(FileManagerVM.ShowSearchDialog)
                    .AddRenameItem(() => FileManagerVM.RenameItem())
                    .AddDeleteItem(() => DeleteSelectedItem(false))
                    .AddSortingMenuItem(OnMenuItem_Sort_Click, SortPropertyHelper.IsSortPropertySelected)
                    .AddDriveSelectionItem(() => FileManagerVM.ShowDriveSelection())
                    .AddApplicationSettingsItem(() => FileManagerVM.ShowApplicationSettingsDialog())
                    .AddPropertiesItem(FileManagerVM.OpenMenuItemPropertiesWindow)
                    .AddGoBackALevelItem(FileManagerVM.BackspaceAction)
                    .AddSeparator()
                    .Build();
        }

        /// <summary>
        /// Recycle bin items act through recycle-bin specific view model calls: Restore, and
        /// Delete/Empty via HandleRecycleBinItemDeletion with false for the selection and true for
        /// the whole bin.
        /// </summary>
        private void GenerateTrashBinContextMenu()
        {
            if (FileManagerVM == null || _trashBinContextMenu == null)
            {
                return;
            }

            List<Control> items = new ContextMenuBuilder()
                    .AddRestoreItem(FileManagerVM.RestoreSelectedItem)
                    .AddCutItem(OnMenu_Cut_Click)
                    .AddSearchItem(FileManagerVM.ShowSearchDialog)
                    .AddSortingMenuItem(OnMenuItem_Sort_Click, SortPropertyHelper.IsSortPropertySelected)
                    .AddDeleteItem(() => FileManagerVM.HandleRecycleBinItemDeletion(false))
                    .AddEmptyRecycleBinItem(() => FileManagerVM.HandleRecycleBinItemDeletion(true))
                    .AddDriveSelectionItem(() => FileManagerVM.ShowDriveSelection())
                    .AddApplicationSettingsItem(() => FileManagerVM.ShowApplicationSettingsDialog())
                    .AddPropertiesItem(FileManagerVM.OpenMenuItemPropertiesWindow)
                    .AddGoBackALevelItem(FileManagerVM.BackspaceAction)
                    .AddSeparator()
                    .Build();

            items.ForEach(item => _trashBinContextMenu.Items.Add(item));
        }

        /// <summary>
        /// Initial drive menu of Format and Properties; GenerateDriveMenuItems replaces it once a
        /// selection exists.
        /// </summary>
        private void GenerateDriveManagerContextMenu()
        {
            if (FileManagerVM == null || _driveManagerContextMenu == null)
            {
                return;
            }

            List<Control> items = new ContextMenuBuilder()
               .AddFormatDriveItem(() => FileManagerVM.ShowFormatDriveWindow())
               .AddPropertiesItem(FileManagerVM.OpenMenuItemPropertiesWindow)
               .Build();

            items.ForEach(item => _driveManagerContextMenu.Items.Add(item));

            // EntryType Drive is set after the items, recording what the menu was built for;
            // AllowEjecting is left at its default until GenerateDriveMenuItems runs.
            _driveManagerContextMenu.EntryType = SystemEntryType.Drive;
        }

        private MenuItem CreateNewFolder()
        {
            // Builds the New Folder item by hand, with its shortcut text combining the keyboard
            // and braille-display gestures, for AddNewFolderToListViewContextMenu to insert at the
            // top of a menu.
            MenuItem newFolderMenuItem = ContextMenuUtil.CreateContextMenuItem(
                Strings.NewFolder,
                ContextMenuUtil.FormatInputGestureText(QwertyShortcuts.NewFolderShortcut, BrailleShortcuts.NewFolderShortcut),
                new DelegateCommand(() => FileManagerVM?.CreateNewDirectory())
            );

            return newFolderMenuItem;
        }

        private MenuItem CreateOpenOrCompressMenuItem()
        {
            // A missing view model counts as "not an archive", giving the Compress label.
            bool isSelectedItemArchive = FileManagerVM?.IsSelectedItemArchive() ?? false;

            MenuItem openOrCompressMenuItem = isSelectedItemArchive
                ? ContextMenuUtil.CreateContextMenuItem(Strings.Extract, string.Empty,
                    new DelegateCommand(_ => { })
                )
                : ContextMenuUtil.CreateContextMenuItem(Strings.Compress, string.Empty,
                    new DelegateCommand(_ => { })
                );

            return openOrCompressMenuItem;
        }

        private MenuItem CreateAddRemoveFromFavoritesMenuItem()
        {
            // A missing view model counts as "not a favorite", so the label is formatted with the
            // "add to" wording.
            bool isSelectedItemArchive = FileManagerVM?.IsSelectedItemFavorite() ?? false;

            MenuItem addRemoveFromFavoritesMenuItem = isSelectedItemArchive
                ? ContextMenuUtil.CreateContextMenuItem(
                    string.Format(Strings.AddRemovetoFavorites, Strings.RemoveFrom),
                    string.Empty,
                    new DelegateCommand(_ => { })
                )
                : ContextMenuUtil.CreateContextMenuItem(
                    string.Format(Strings.AddRemovetoFavorites, Strings.AddTo),
                    string.Empty,
                    new DelegateCommand(_ => { })
                );

            return addRemoveFromFavoritesMenuItem;
        }

        /// <summary>
        /// Delete parameters are set on the view model before deletion is handled, so the deletion
        /// runs with them in place.
        /// </summary>
        private void DeleteSelectedItem(bool deletePermanently)
        {
            FileManagerVM?.SetDeleteParameters();
            FileManagerVM?.HandleSelectedItemDeletion(deletePermanently);
        }

        //Handle Sorting option selection
        private void OnMenuItem_Sort_Click(object sender, object e)
        {
            // sender carries the header text of the chosen sort entry and e the sort property
            // value; the Sort submenu is looked up by its localized header.
            var sortMenuItem = ContextMenuUtil.GetContextMenuItemByName(_fileManagerContextMenu, Strings.Sort);
            var sortPropertyType = SortPropertyHelper.GetSortPropertyType(e);

            // Without the Sort submenu or a known property type, nothing changes, not even the
            // stored sort setting.
            if (sortMenuItem == null || sortPropertyType == null)
            {
                return;
            }

            // Only entries whose SortProperty has the same runtime type as the clicked one form a
            // group, so choosing a field does not clear the checked direction in another group.
            IEnumerable<SortMenuItem> sortMenuItems = sortMenuItem.Items!.OfType<SortMenuItem>()
                  .Where(menuItem => menuItem.SortProperty.GetType() == sortPropertyType);

            foreach (SortMenuItem menuItem in sortMenuItems)
            {
                // A sender that is not a string becomes empty text, which matches no header, so
                // every entry in the group is unchecked.
                string senderValue = sender as string ?? string.Empty;
                // Example: clicking "Size" in a field group holding "Name", "Size" and "Date"
                // checks "Size" and unchecks the other two.
                bool isselected = menuItem.Header.Equals(senderValue);
                menuItem.IsChecked = isselected;
            }

            // The new setting is stored first and then pushed to the view model, and only after
            // that is the listing reloaded so it uses the new order.
            SortPropertyHelper.SetSortProperty(e);
            FileManagerVM?.SetSortParameters();

            // The recycle bin has its own reload path; any other location uses the normal
            // directory refresh.
            if (FileManagerVM != null && FileManagerVM.IsCurrentPathRecycleBin())
            {
                FileManagerVM.UpdateDirectoryForRecycleBin();
            }
            else
            {
                FileManagerVM?.UpdateDirectory();
            }
        }

        //Handle Menu Item with Braille Terminal Open People Support
        private void OnOpenPeopleBrailleMenuItemClick(MenuItem menuItem)
        {
            // The empty value name reads the key's default value, which is treated as a file path;
            // the Direct Braille item is added only if that file exists and the selection's
            // extension is recognized.
            string? braillePath = RegistryKeyUtil.GetLocalMachineRegistryValue(@"SOFTWARE\OpenPeople\SetupInfo", string.Empty, RegistryView.Default);
            if (File.Exists(braillePath) && CheckForRecognizedExtensions())
            {
                menuItem.Items.Add(ContextMenuUtil.CreateContextMenuItem(Strings.DirectBraille, string.Empty,
                    new DelegateCommand(_ => { FileManagerVM?.OpenMenuItemIndexDirectBraille(braillePath); }), false, false));
            }
        }

        //Check if the FileExtension is supported
        private bool CheckForRecognizedExtensions()
        {
            // No selection means no extension to check, so the answer is false.
            if (FileManagerVM == null || FileManagerVM.SelectedItem == null)
            {
                return false;
            }

            string recognizedExtensionssString =
                RegistryKeyUtil.GetLocalMachineRegistryValue(RegistryKeys.OpenPeopleSetupinfoRegistryPath,
                    RegistryKeys.OpenPeopleRecognizedExtensionsValue, RegistryView.Default);

            // The registry value is a '|'-separated list of extensions. Example: if it holds
            // ".txt", a selection titled "Report.TXT" yields ".txt" via GetExtension and ToLower
            // and matches.
            List<string> recognizedExtensions = recognizedExtensionssString.Split('|').ToList();
            // The extension comes from the displayed title, not a full path; GetExtension keeps
            // the leading dot, so stored entries must include it to match.
            string fileExtension = Path.GetExtension(FileManagerVM.SelectedItem.Title.DisplayString).ToLower();
            return recognizedExtensions.Contains(fileExtension);
        }

        private void OnAddToFavoritesMenuItemClick(object sender, RoutedEventArgs e)
        {
            // Removes the More Options and Open With items from the entry menu by header name; the
            // menu stays without them until it is rebuilt.
            RemoveMoreOptionsMenuItem();
            RemoveOpenWithMenuItem();
        }

        private void OnTrashBinContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            // Runs every time the recycle bin menu opens, so the New Folder item follows the
            // current search term.
            AddNewFolderToListViewContextMenu(_trashBinContextMenu); ;
        }

        private void OnTrashBinContextMenu_Closed(object sender, RoutedEventArgs e)
        {
            if (SystemEntryList == null)
            {
                // Guards against the named list being unavailable when the menu closes.
                return;
            }
            // Handing the list back to the entry menu means a later open outside the bin starts
            // from the entry menu; ContextMenuOpening still reassigns it per location.
            SystemEntryList.ContextMenu = _fileManagerContextMenu;
        }

        //Add New Folder to listview menu if currently Trashbin
        private void AddNewFolderToListViewContextMenu(BaseContextMenu? baseContextMenu)
        {
            if (FileManagerVM == null || baseContextMenu == null)
            {
                return;
            }

            // An empty or missing search term means normal browsing, in which case New Folder may
            // be shown; with an active search it is removed.
            string currentSearchTerm = FileManagerVM.CurrentSearchTerm!;
            bool isSearchNullOrEmpty = string.IsNullOrEmpty(currentSearchTerm);

            // The existing New Folder item is found by comparing its header with the localized
            // label, so a header that is not a string would throw on the cast.
            MenuItem? newFolderItem = baseContextMenu.Items.OfType<MenuItem>().FirstOrDefault(i => (string)i.Header == Strings.NewFolder);

            if (isSearchNullOrEmpty)
            {
                // Inserts at index 0 only if the item is absent, so repeated opens never add
                // duplicates; the trash bin menu is excluded from insertion.
                if (newFolderItem == null && baseContextMenu != _trashBinContextMenu)
                {
                    baseContextMenu.Items.Insert(0, CreateNewFolder());
                }
            }
            else if (newFolderItem != null)
            {
                baseContextMenu.Items.Remove(newFolderItem);
            }
        }

        private void RemoveMoreOptionsMenuItem()
        {
            // Looks the item up by its localized header; nothing happens if the menu is null or
            // the item is already gone.
            MenuItem? moreOptionsItem = ContextMenuUtil.GetContextMenuItemByName(_fileManagerContextMenu, Strings.MoreOptions);
            if (moreOptionsItem != null)
            {
                _fileManagerContextMenu?.Items.Remove(moreOptionsItem);
            }
        }

        private void RemoveOpenWithMenuItem()
        {
            // Same lookup-and-remove pattern as RemoveMoreOptionsMenuItem, keyed on the Open With
            // header.
            MenuItem? openWithItem = ContextMenuUtil.GetContextMenuItemByName(_fileManagerContextMenu, Strings.OpenWith);
            if (openWithItem != null)
            {
                _fileManagerContextMenu?.Items.Remove(openWithItem);
            }
        }

        //Handle keyboard shortcuts
        private async void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Cases are tested from top to bottom, so order matters where two cases share a key:
            // Shift+Delete has to come before plain Delete, which checks no modifier.
            Key key = e.Key;

            switch (key)
            {
                case Key.Back:
                    // Backspace is not marked handled, so it still bubbles to other handlers after
                    // going up a level.
                    FileManagerVM?.BackspaceAction();
                    break;
                case Key.Enter:
                    // Enter and Escape are marked handled so controls further up do not also react
                    // to them.
                    e.Handled = true;
                    FileManagerVM?.TriggerSelectedItem();
                    break;
                case Key.Escape:
                    e.Handled = true;
                    FileManagerVM?.EscapeAction();
                    break;
                // Copy and cut need a valid current entry; paste does not, because it uses the
                // clipboard and the current folder.
                case Key.C when Keyboard.Modifiers == ModifierKeys.Control && FileManagerVM?.IsCurrentSelectedEntryValid == true:
                    OnMenu_Copy_Click();
                    break;
                case Key.X when Keyboard.Modifiers == ModifierKeys.Control && FileManagerVM?.IsCurrentSelectedEntryValid == true:
                    OnMenu_Cut_Click();
                    break;
                case Key.V when Keyboard.Modifiers == ModifierKeys.Control:
                    // async void lets the handler await the paste; the event has already returned
                    // to WPF by then, so e.Handled cannot be set after the await.
                    await OnMenu_Paste_Click();
                    break;
                case Key.F2 when FileManagerVM?.IsCurrentSelectedEntryValid == true:
                    FileManagerVM.RenameItem();
                    break;
                //Delete the item permanently
                case Key.Delete when Keyboard.Modifiers == ModifierKeys.Shift && FileManagerVM?.IsCurrentSelectedEntryValid == true:
                    if (FileManagerVM != null)
                    {
                        if (FileManagerVM.IsCurrentPathRecycleBin())
                        {
                            FileManagerVM.HandleRecycleBinItemDeletion(false);
                        }
                        else
                        {
                            DeleteSelectedItem(true);
                        }
                    }
                    break;
                //Delete selected item
                case Key.Delete when FileManagerVM?.IsCurrentSelectedEntryValid == true:
                    if (FileManagerVM != null)
                    {
                        if (FileManagerVM.IsCurrentPathRecycleBin())
                        {
                            FileManagerVM.HandleRecycleBinItemDeletion(false);
                        }
                        else
                        {
                            // Plain Delete deletes permanently only when the selected drive is
                            // removable. Example: on a removable drive Delete behaves like
                            // Shift+Delete; on other drives it passes false.
                            DeleteSelectedItem(FileManagerVM.IsSelectedDriveRemovable());
                        }
                    }
                    break;
                //Open Drive Menu
                case Key.D when Keyboard.Modifiers == ModifierKeys.Control:
                    FileManagerVM?.ShowDriveSelection();
                    e.Handled = true;
                    break;
                //Open Sort By  Menu
                case Key.S when Keyboard.Modifiers == ModifierKeys.Control:
                    if (FileManagerVM != null)
                    {
                        // Picks the menu for the current location so the Sort submenu opened is
                        // the one belonging to the visible menu.
                        ContextMenu? contextMenu = FileManagerVM.IsCurrentPathRecycleBin() ? _trashBinContextMenu : _fileManagerContextMenu;
                        if (contextMenu != null)
                        {
                            MenuItem? sortMenuItem = ContextMenuUtil.GetContextMenuItemByName(contextMenu, Strings.Sort);
                            if (sortMenuItem != null)
                            {
                                // Opens the menu with its Sort submenu expanded and focus placed
                                // on the "Sort by name" entry.
                                ContextMenuUtil.OpenContextMenuOnSubItem(contextMenu, sortMenuItem, Strings.SortByName);
                            }
                            sortMenuItem = null;
                        }
                    }
                    break;

                //Open Menu
                case Key.M when Keyboard.Modifiers == ModifierKeys.Control:
                    // All three menus are required, even though only one is opened, because the
                    // choice depends on the location.
                    if (FileManagerVM == null || _fileManagerContextMenu == null || _trashBinContextMenu == null || _driveManagerContextMenu == null)
                    {
                        break;
                    }

                    // Each location opens its own menu with focus on a fixed first item: Restore
                    // in the recycle bin, Format in drive selection, More Options elsewhere.
                    if (FileManagerVM.IsCurrentPathRecycleBin())
                        ContextMenuUtil.OpenContextMenuOnItem(_trashBinContextMenu, Strings.Restore);
                    else if (FileManagerVM.IsCurrentPathDriveSelection())
                        ContextMenuUtil.OpenContextMenuOnItem(_driveManagerContextMenu, Strings.Format);
                    else
                        ContextMenuUtil.OpenContextMenuOnItem(_fileManagerContextMenu, Strings.MoreOptions);
                    break;

                //Start Search
                case Key.F when Keyboard.Modifiers == ModifierKeys.Control:
                    FileManagerVM?.ShowSearchDialog();
                    break;
            }
        }

        // Handle the KeyUp event: create a new directory if Control + N was pressed
        private void Global_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+N creates the folder when a key is released while Control is still held.
            switch (e.Key)
            {
                case Key.N when Keyboard.Modifiers == ModifierKeys.Control:
                    FileManagerVM?.CreateNewDirectory();
                    break;
            }
        }

        //Handle Mouse Double Click on listview item
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click on any part of the control, not only a list row, triggers the current
            // selection, the same as Enter.
            FileManagerVM?.TriggerSelectedItem();
        }

        private void OnMenu_Copy_Click()
        {
            // Copy is skipped in the recycle bin and then announces nothing; cut has no such
            // check.
            if (FileManagerVM != null && !FileManagerVM.IsCurrentPathRecycleBin())
            {
                FileManagerVM.CopySelectedItem();
                AnnounceMessage(strings.Copied);
            }
        }

        private void OnMenu_Cut_Click()
        {
            if (FileManagerVM != null)
            {
                // Announces "moved to clipboard" after handing the cut to the view model, for
                // screen-reader users.
                FileManagerVM.CutSelectedItem();
                AnnounceMessage(strings.MovedToClipboard);
            }
        }

        private async Task OnMenu_Paste_Click()
        {
            // Pasting into the recycle bin is ignored; elsewhere the announcement waits until
            // PasteItem has completed.
            if (FileManagerVM != null && !FileManagerVM.IsCurrentPathRecycleBin())
            {
                await FileManagerVM.PasteItem();
                AnnounceMessage(strings.Pasted);
            }
        }

        private void AnnounceMessage(string message)
        {
            // Raises a UI Automation notification from this control, tagged with a fixed activity
            // id, so screen readers read the message.
            UIAutomationHelper.RaiseNotification(message, this, "FileManagerNotification");
        }

        private void ListView_cblSystemEntryList_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Returning without setting Handled lets WPF fall back to its default context-menu
            // behavior.
            if (FileManagerVM == null || SystemEntryList == null)
            {
                return;
            }

            // Drive selection is tested before the recycle bin, so it wins if both were ever true.
            if (FileManagerVM.IsCurrentPathDriveSelection())
            {
                if (_driveManagerContextMenu is not null)
                {
                    // The chosen menu is assigned to the list, refreshed, then opened directly;
                    // Handled stops WPF from opening the previously assigned menu as well.
                    SystemEntryList.ContextMenu = _driveManagerContextMenu;
                    GenerateDriveMenuItems();
                    _driveManagerContextMenu.IsOpen = true;
                    e.Handled = true;
                }
            }
            else if (FileManagerVM.IsCurrentPathRecycleBin())
            {
                if (_trashBinContextMenu is not null)
                {
                    // The recycle bin menu is not rebuilt here; its Opened handler adjusts the New
                    // Folder item instead.
                    SystemEntryList.ContextMenu = _trashBinContextMenu;
                    _trashBinContextMenu.IsOpen = true;
                    e.Handled = true;
                }
            }
            else
            {
                if (_fileManagerContextMenu is not null)
                {
                    SystemEntryList.ContextMenu = _fileManagerContextMenu;
                    // Rebuilds only if the selected entry type or dialog mode differs from what
                    // the menu was last built for.
                    GenerateContextMenuItems();
                    _fileManagerContextMenu.IsOpen = true;
                    e.Handled = true;
                }
            }
        }

        //Generate context menu items based on the current selected entry type
        private void GenerateContextMenuItems()
        {
            if (FileManagerVM == null || _fileManagerContextMenu == null)
            {
                return;
            }

            // A missing selection counts as Directory, matching the state set by
            // GenerateDirectoryContextMenu, so right-clicking with nothing selected after load
            // keeps the initial menu.
            bool entryTypesEqual = FileManagerVM.CurrentSelectedEntryType.GetValueOrDefault(SystemEntryType.Directory) == _fileManagerContextMenu.EntryType;
            bool openSaveDialogModeEqual = _fileManagerContextMenu.Mode == FileManagerVM.FileManagerMode;

            //Only generate context menu items new if neccessary
            if (entryTypesEqual && openSaveDialogModeEqual)
            {
                return;
            }

            // Items are generated before the old ones are cleared, and EntryType is updated so the
            // next open sees the menu as current.
            var contextMenuElementsToAdd = GenerateContextMenu(FileManagerVM.CurrentSelectedEntryType.GetValueOrDefault(SystemEntryType.Directory), FileManagerVM.FileManagerMode);

            _fileManagerContextMenu.EntryType = FileManagerVM.CurrentSelectedEntryType.GetValueOrDefault(SystemEntryType.Directory);
            _fileManagerContextMenu.Items.Clear();

            contextMenuElementsToAdd.ForEach(item => _fileManagerContextMenu.Items.Add(item));

        }

        //Generate Drive context menu items based on the current selected entry type
        private void GenerateDriveMenuItems()
        {
            // Without a selected entry type the drive menu keeps whatever items it already has.
            if (FileManagerVM == null || _driveManagerContextMenu == null || !FileManagerVM.CurrentSelectedEntryType.HasValue)
            {
                return;
            }

            SystemEntryType currentSelectedEntryType = FileManagerVM.CurrentSelectedEntryType.Value;
            bool isSelectedDriveRemovable = FileManagerVM.IsSelectedDriveRemovable();

            // The menu is reused when both the entry type and the eject flag match. Example: going
            // from a fixed drive to a removable one flips AllowEjecting and forces a rebuild that
            // adds Eject.
            bool itemsupToDate = _driveManagerContextMenu.EntryType == currentSelectedEntryType && _driveManagerContextMenu.AllowEjecting == isSelectedDriveRemovable;

            //Only generate context menu items new if neccessary
            if (itemsupToDate)
            {
                return;
            }

            ContextMenuBuilder builder = new();

            // Format and, for removable drives, Eject are offered only when a drive is selected;
            // any other entry type gets just Properties.
            if (currentSelectedEntryType == SystemEntryType.Drive)
            {
                builder = builder.AddFormatDriveItem(() => FileManagerVM.ShowFormatDriveWindow());

                if (isSelectedDriveRemovable)
                {
                    builder = builder.AddEjectDriveItem(FileManagerVM.EjectDrive);
                }
            }

            List<Control> items = builder
              .AddPropertiesItem(FileManagerVM.OpenMenuItemPropertiesWindow)
              .Build();

            // Old items are cleared only once the new list is built; the cache fields are written
            // last so they describe the items now in the menu.
            _driveManagerContextMenu.Items.Clear();

            items.ForEach(item => _driveManagerContextMenu.Items.Add(item));
            _driveManagerContextMenu.EntryType = currentSelectedEntryType;
            _driveManagerContextMenu.AllowEjecting = isSelectedDriveRemovable;
        }
    }
}
