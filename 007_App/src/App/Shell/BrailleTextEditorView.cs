/*
 * Connects a braille text box from the editor library to a BrailleEditorViewModel. On load it
 * subscribes to text changes, to view-model property changes and to the find-match callback, then
 * builds a context menu with File, Search and Settings submenus and restores the caret. On unload
 * it removes those subscriptions and drops the menu references. Key handlers send shortcuts to the
 * same view-model calls as the menu items, and calls that open, save or close first copy the caret
 * into the view model through UpdateCursorPosition. Closing the main window waits for a save, and
 * large deletions can be undone after a confirmation.
 */
using CommonLib.Helpers;
using CommonLib.Utils;
using CommonLib.Views;
using Zaltaria.NLogger;
using KeyBRF.Models;
using KeyBRF.Properties;
using BrailleReaderLib.Resources.Shortcuts;
using BrailleReaderLib.Resources.Strings;
using BrailleReaderLib.Views;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using Keyboard = System.Windows.Input.Keyboard;

namespace App.Shell
{
    /// <summary>
    /// Reuses the base editor view and adds the menus, shortcuts and save-on-close behaviour, all
    /// of which work only while DataContext is a BrailleEditorViewModel.
    /// </summary>
    public sealed class BrailleTextEditorView : BrailleReaderLib.Views.EditorView
    {
        /// <summary>
        /// Created on each load and cleared on unload; its Opened event refreshes the encoding
        /// checks.
        /// </summary>
        BaseContextMenu _editorViewContextMenu;
        /// <summary>
        /// Kept after building so the read-only item and the encoding submenu can be found again by
        /// header text.
        /// </summary>
        MenuItem _fileMenu;
        MenuItem _searchMenu;
        MenuItem _settingsMenu;


        public BrailleTextEditorView()
        {
            // The base constructor has loaded the editor's view from BrailleReaderLib.
        }

        /// <summary>
        /// DataContext is cast again on every access, so this is null when there is no data context
        /// or when it is of another type; each handler checks it before use.
        /// </summary>
        private BrailleEditorViewModel ViewModel => DataContext as BrailleEditorViewModel;

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            // With no view model, nothing is wired and base.OnLoaded is not called either.
            if (ViewModel == null) return;

            // Text changes drive the large-delete confirmation in FormattedBrlTextBox_TextChanged.
            NativeBrlTextBox.TextChanged += FormattedBrlTextBox_TextChanged;
            // Removing before adding leaves a single subscription when OnDataContextChanged has
            // already subscribed or the view loads again; a second one would run the handler twice
            // per event.
            ViewModel.PropertyChanged -= ViewModel_OnPropertyChanged;
            ViewModel.PropertyChanged += ViewModel_OnPropertyChanged;
            ViewModel.FindMatchCallback -= ViewModel_OnSetSelection;
            ViewModel.FindMatchCallback += ViewModel_OnSetSelection;
            // A new menu is made on each load, and CreateEditorViewMenu fills it and attaches it
            // to the text box.
            _editorViewContextMenu = new BaseContextMenu();
            CreateEditorViewMenu();
            _editorViewContextMenu.Opened += EditorViewContextMenu_Opened;
            _editorViewContextMenu.Closed += EditorViewContextMenu_Closed;
            // Restores the caret from the view model's CursorPosition, the value that
            // UpdateCursorPosition writes before saving, opening or closing.
            SetCursorPosition(ViewModel.CursorPosition);
            base.OnLoaded(sender, e);
        }

        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // The menu is null when OnLoaded returned early for lack of a view model, so the event
            // removal is guarded.
            if (_editorViewContextMenu != null)
            {
                _editorViewContextMenu.Opened -= EditorViewContextMenu_Opened;
                _editorViewContextMenu.Closed -= EditorViewContextMenu_Closed;
            }

            NativeBrlTextBox.TextChanged -= FormattedBrlTextBox_TextChanged;

            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_OnPropertyChanged;
                ViewModel.FindMatchCallback -= ViewModel_OnSetSelection;
            }

            // Clearing the references means the next load builds fresh menus instead of reusing
            // items from the old one.
            _editorViewContextMenu = null;
            _fileMenu = null;
            _searchMenu = null;
            _settingsMenu = null;

            base.OnUnloaded(sender, e);
        }

        protected override void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel == null) return;
            
            ViewModel.PropertyChanged += ViewModel_OnPropertyChanged;
            // The find-match callback is removed before it is added so the same view model is
            // never registered twice.
            ViewModel.FindMatchCallback -= ViewModel_OnSetSelection;
            ViewModel.FindMatchCallback += ViewModel_OnSetSelection;
        }

        /// <summary>
        /// Receives a match range from the view model; for example (10, 4) selects characters 10
        /// through 13.
        /// </summary>
        private void ViewModel_OnSetSelection(int selectionStart, int selectionLength)
        {
            if (NativeBrlTextBox == null) return;

            // Delay the selection to the next dispatcher.
            DispatcherHelper.Dispatcher.BeginInvoke(() =>
            {
                // Focus comes before Select so the selected match is in the control that has
                // keyboard focus.
                NativeBrlTextBox.Focus();
                NativeBrlTextBox.Select(selectionStart, selectionLength);
            });
        }

        private void ViewModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsReadOnly changes matter here; they keep the check mark on the File menu's
            // read-only item in step, whether the change came from F2 or from the menu.
            if (ViewModel == null || e.PropertyName != nameof(ViewModel.IsReadOnly))
                return;

            // The item is found by the same header that CreateEditorViewMenu gave it; if no item
            // is found, nothing changes.
            var menuItem = ContextMenuUtil.GetContextSubMenuItemByName(_fileMenu, StringResources.ResourceString32());

            if (menuItem != null)
                menuItem.IsChecked = ViewModel.IsReadOnly;
        }

        /// <summary>
        /// Returns at once when there is no view model or ForceClose is set, so the window closes
        /// without a save.
        /// </summary>
        protected override async void OnMainWindowClosing(object sender, CancelEventArgs e)
        {
            if (ViewModel == null || ViewModel.ForceClose)
                return;

            // Gives the view model the current caret before SaveDocumentAsync runs.
            UpdateCursorPosition();

            // The window reads Cancel when this handler returns, so the close is held first and,
            // once the save succeeds, the window is closed again without this handler.
            e.Cancel = true;
            // A false result leaves Cancel set, so the window stays open.
            if (await ViewModel.SaveDocumentAsync())
            {
                var window = (Window)sender;
                // Removing the handler first keeps the repeated Close from starting another save
                // and cancelling again.
                window.Closing -= OnMainWindowClosing;
                Dispatcher.BeginInvoke(new Action(window.Close));
            }
        }

        /// <summary>
        /// Both guards return before anything is built, which leaves the text box without this
        /// context menu.
        /// </summary>
        private void CreateEditorViewMenu()
        {
            if (ViewModel == null) return;
            if (NativeBrlTextBox == null) return;

            // Each item's gesture text pairs a QWERTY shortcut with a braille shortcut. The
            // read-only and encoding items pass true as the fourth argument, and these are the
            // items whose IsChecked is set later. Their headers, ResourceString32 and
            // ResourceString37, are looked up by name elsewhere, so changing them here breaks
            // those lookups. Each encoding item passes its own header as the encoding name, and
            // UpdateEncodingMenu compares headers with Settings' PreferredEncoding, so both must
            // be the same text.
            _fileMenu = ContextMenuUtil.CreateNestedContextMenuItem(StringResources.MenuHeader(), string.Empty, null,
                new[]
                {
                    ContextMenuUtil.CreateContextMenuItem(
                        StringResources.ResourceString27(),
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcutKeys.ResourceText2(), BrailleShortcutKeys.ResourceText2()),
                        new DelegateCommand(async () => await ViewModel.SaveAndCreateNewAsync()), false, false),
                    ContextMenuUtil.CreateContextMenuItem(
                        StringResources.ResourceString29(),
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcutKeys.ResourceText3(), BrailleShortcutKeys.ResourceText3()),
                        new DelegateCommand(async () => await ViewModel.OpenDocumentAsync()), false, false),
                    ContextMenuUtil.CreateContextMenuItem(
                        StringResources.ResourceString34(),
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcutKeys.ResourceText6(), BrailleShortcutKeys.ResourceText6()),
                        new DelegateCommand(async () => await ViewModel.SaveToFileAsync()), false, false),
                    ContextMenuUtil.CreateContextMenuItem(
                        StringResources.ResourceString35(),
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcutKeys.ResourceText5(), BrailleShortcutKeys.ResourceText5()),
                        new DelegateCommand(async () => await ViewModel.SaveAsAsync()), false, false),
                    ContextMenuUtil.CreateContextMenuItem(
                        StringResources.ResourceString32(),
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcutKeys.ResourceText4(), BrailleShortcutKeys.ResourceText4()),
                        new DelegateCommand(() => ViewModel?.ToggleReadOnly()), true, false),
                    ContextMenuUtil.CreateNestedContextMenuItem(StringResources.ResourceString37(), string.Empty, null,
                        new[]
                        {
                            ContextMenuUtil.CreateContextMenuItem(StringResources.ResourceString08(), string.Empty,
                                new DelegateCommand(() => ViewModel.SetPreferredEncoding(StringResources.ResourceString08())), true, false),
                            ContextMenuUtil.CreateContextMenuItem(StringResources.ResourceString24(), string.Empty,
                                new DelegateCommand(() => ViewModel.SetPreferredEncoding(StringResources.ResourceString24())), true, false),
                            ContextMenuUtil.CreateContextMenuItem(StringResources.ResourceString42(), string.Empty,
                                new DelegateCommand(() => ViewModel.SetPreferredEncoding(StringResources.ResourceString42())), true, false),
                            ContextMenuUtil.CreateContextMenuItem(StringResources.ResourceString41(), string.Empty,
                                new DelegateCommand(() => ViewModel.SetPreferredEncoding(StringResources.ResourceString41())), true, false),
                        }),
                    ContextMenuUtil.CreateContextMenuItem(StringResources.ResourceString15(), string.Empty,
                        new DelegateCommand(ViewModel.Export), false, false),
                    ContextMenuUtil.CreateContextMenuItem(StringResources.ResourceString05(),
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcutKeys.ResourceText1(), BrailleShortcutKeys.ResourceText1()),
                        new DelegateCommand(async () => await ViewModel.SaveAndCloseAsync()), false, false),
                });

            // Each search command reads the text box's selection at click time; if the text box is
            // null, the start and length fall back to 0 and the selected text is null.
            _searchMenu = ContextMenuUtil.CreateNestedContextMenuItem(StringResources.ResourceString12(), string.Empty, null,
                new[]
                {
                    ContextMenuUtil.CreateContextMenuItem(Strings.Find,
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcuts.FindShortcut, BrailleShortcuts.FindShortcut),
                        new DelegateCommand(() => ViewModel.ShowFindDialog(NativeBrlTextBox?.SelectedText, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default)), false, false),
                    ContextMenuUtil.CreateContextMenuItem(Strings.FindNext,
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcuts.FindNextShortcut, BrailleShortcuts.FindNextShortcut),
                        new DelegateCommand(() => ViewModel.FindFrom(true, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default)), false, false),
                    ContextMenuUtil.CreateContextMenuItem(Strings.FindPrevious,
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcuts.FindPreviousShortcut, BrailleShortcuts.FindPreviousShortcut),
                        new DelegateCommand(() => ViewModel.FindFrom(false, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default)),false, false),
                    ContextMenuUtil.CreateContextMenuItem(Strings.Replace,
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcuts.FindReplaceShortcut, BrailleShortcuts.FindReplaceShortcut),
                        new DelegateCommand(() => ViewModel.ReplaceCurrent(NativeBrlTextBox?.SelectedText, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default)), false, false),
                    ContextMenuUtil.CreateContextMenuItem(Strings.ReplaceAndFindNext,
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcuts.ReplaceAndFindNextShortcut, BrailleShortcuts.ReplaceAndFindNextShortcut),
                        new DelegateCommand(() => ViewModel.ReplaceAndFind(true, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default)), false, false),
                    ContextMenuUtil.CreateContextMenuItem(Strings.ReplaceAndFindPrevious,
                        ContextMenuUtil.FormatInputGestureText(QwertyShortcuts.ReplaceAndFindPreviousShortcut, BrailleShortcuts.ReplaceAndFindPreviousShortcut),
                        new DelegateCommand(() => ViewModel.ReplaceAndFind(false, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default)), false, false),
                });

            // The item's initial check state is read from Settings' ConfirmDelete when the menu is
            // built, and clicks toggle it through ViewModel.ToggleSetting.
            _settingsMenu = ContextMenuUtil.CreateNestedContextMenuItem(StringResources.ResourceString14(), string.Empty, null,
                new[]
                {
                    ContextMenuUtil.CreateContextMenuItem(StringResources.ResourceString06(), string.Empty,
                        new DelegateCommand(() => ViewModel?.ToggleSetting(SettingType.ConfirmDelete)), true, Settings.GetInstance().ConfirmDelete),
                });

            MenuItem[] editorViewMenuArray = [_fileMenu, _searchMenu, _settingsMenu];

            foreach (var viewMenuItem in editorViewMenuArray)
            {
                _editorViewContextMenu?.Items.Add(viewMenuItem);
                // The Automation name is set to the header text so assistive technology announces
                // each top-level menu by its visible label.
                viewMenuItem.SetValue(AutomationProperties.NameProperty, $"{viewMenuItem.Header}");
            }

            // Attaching the menu to the text box makes it the right-click menu and the one that
            // Ctrl+M opens.
            NativeBrlTextBox.ContextMenu = _editorViewContextMenu;
        }

        // Set the value of CursorPosition from the selection start
        private void UpdateCursorPosition()
        {
            // The selection start serves as the caret position.
            var currentIndex = NativeBrlTextBox.SelectionStart;
            ViewModel?.SetCursor(currentIndex);
        }

        /// <summary>
        /// Escape is handled on key down: it records the caret, saves and closes, and only then
        /// marks the event handled; all other shortcuts are in OnKeyUp.
        /// </summary>
        protected override async void OnKeyDown(KeyEventArgs e)
        {
            if (ViewModel != null)
            {
                if (e.Key == Key.Escape)
                {
                    UpdateCursorPosition();
                    await ViewModel.SaveAndCloseAsync();
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Shortcuts fire on key release and test Keyboard.Modifiers for exact equality at that
        /// moment. So Ctrl+PageDown finds next, Ctrl+Shift+PageDown replaces and finds next, and
        /// Ctrl+Shift+F matches nothing. Find and replace pass the current selection, while open,
        /// save and close record the caret first.
        /// </summary>
        protected override async void OnKeyUp(KeyEventArgs e)
        {
            if (ViewModel != null)
            {
                switch (e.Key)
                {
                    case Key.PageUp:
                        // Ctrl alone finds previous; Ctrl+Shift replaces the current match and
                        // then searches backward.
                        if (Keyboard.Modifiers == ModifierKeys.Control) // Find previous
                            ViewModel.FindFrom(false, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default);
                        else if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift)) // Replace and find previous
                            ViewModel.ReplaceAndFind(false, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default);
                        break;
                    case Key.PageDown:
                        if (Keyboard.Modifiers == ModifierKeys.Control) // Find next
                            ViewModel.FindFrom(true, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default);
                        else if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift)) // Replace and find next
                            ViewModel.ReplaceAndFind(true, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default);
                        break;
                    case Key.F:
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                            ViewModel.ShowFindDialog(NativeBrlTextBox?.SelectedText, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default);
                        break;
                    case Key.H:
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                            ViewModel.ReplaceCurrent(NativeBrlTextBox?.SelectedText, NativeBrlTextBox?.SelectionStart ?? default, NativeBrlTextBox?.SelectionLength ?? default);
                        break;
                    case Key.I:
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                            ViewModel.ShowMessage();
                        break;
                    case Key.M:
                        // Opens the context menu on the File item; this needs a menu built by a
                        // load that had a view model.
                        if (Keyboard.Modifiers == ModifierKeys.Control && _editorViewContextMenu != null)
                            ContextMenuUtil.OpenContextMenuOnItem(_editorViewContextMenu, StringResources.MenuHeader());
                        break;
                    // Ctrl+N goes through SaveAndCreateNewAsync, the same call as the first File
                    // menu item.
                    case Key.N:
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            UpdateCursorPosition();
                            await ViewModel.SaveAndCreateNewAsync();
                        }
                        break;
                    case Key.O:
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            UpdateCursorPosition();
                            await ViewModel.OpenDocumentAsync();
                        }
                        break;
                    case Key.S:
                        // Ctrl+S runs the same SaveToFileAsync call as the File menu item built from
                        // ResourceString34.
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            UpdateCursorPosition();
                            await ViewModel.SaveToFileAsync();
                        }
                        break;
                    // F2 and F12 act only when no modifier is held, so Shift+F2 or Ctrl+F12 does
                    // nothing here.
                    case Key.F2:
                        if (Keyboard.Modifiers == ModifierKeys.None)
                            ViewModel?.ToggleReadOnly();
                        break;
                    // Ctrl+F4 does the same as Escape in OnKeyDown, saving and then closing.
                    case Key.F4:
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            UpdateCursorPosition();
                            await ViewModel.SaveAndCloseAsync();
                        }
                        break;
                    case Key.F12:
                        if (Keyboard.Modifiers == ModifierKeys.None)
                        {
                            UpdateCursorPosition();
                            await ViewModel.SaveAsAsync();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Checks the encoding item whose header equals Settings' PreferredEncoding and unchecks
        /// the rest. For example, if PreferredEncoding equals the ResourceString24 text, only that
        /// item is checked; if it matches none, all are unchecked.
        /// </summary>
        private void UpdateEncodingMenu()
        {
            var menuItem = ContextMenuUtil.GetContextSubMenuItemByName(_fileMenu, StringResources.ResourceString37());
            // Returns when _fileMenu has not been built or holds no encoding submenu.
            if (menuItem is null) return;

            var menuItems = menuItem.Items.OfType<MenuItem>();
            foreach (var encodingMenuItem in menuItems)
            {
                encodingMenuItem.IsChecked = encodingMenuItem.Header.Equals(Settings.GetInstance().PreferredEncoding);
            }
        }

        /// <summary>
        /// The check marks are recomputed each time the menu opens, since SetPreferredEncoding can
        /// change the setting between openings.
        /// </summary>
        private void EditorViewContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            UpdateEncodingMenu();
        }

        private void EditorViewContextMenu_Closed(object sender, RoutedEventArgs e)
        {
          
        }

        private void FormattedBrlTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The comparison is with false, so a missing view model (null) does not return here
            // and the delete check below still runs.
            if (ViewModel?.IsDirty == false)
            {
                NLogger.Debug("BrlNativeTextBox_TextChanged", "EditorView", 344);
                return;
            }

            // Prompts only when all of these hold: one change removes 3 or more characters,
            // ConfirmDelete is on, the change is not an undo, and the text box did not just strip
            // unsupported characters. Selecting 5 characters and pressing Delete gives
            // RemovedLength 5 and may prompt, while deleting 2 never does. Skipping undo changes
            // keeps the Undo queued below from prompting again.
            if (e.Changes.Any(c => c.RemovedLength >= 3) 
                && Settings.GetInstance().ConfirmDelete 
                && e.UndoAction != UndoAction.Undo 
                && !NativeBrlTextBox.HasRemovedUnsupportedCharacters)
            {
                // The user is deleting at least 3 characters at the same time.
                if (ViewModel?.IsReplacing != true && ViewModel?.ConfirmDiscardChanges() == false)
                {
                    e.Handled = true;
                    
                    // Undo is queued to run after this handler returns; the change it produces
                    // carries UndoAction.Undo, so it passes the check above without prompting.
                    Dispatcher.BeginInvoke(NativeBrlTextBox.Undo);
                }
            }
        }
    }
}
