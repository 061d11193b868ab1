/*
 * Hosts a braille text editor whose data context is a BrailleEditorViewModel, and wires keyboard
 * shortcuts and a context menu to that view model's find, repeat-find and close operations. On
 * load it subscribes to the view model's SelectionChanged event, builds the context menu and
 * applies the stored cursor position before letting the base class refresh the text. On unload it
 * unsubscribes and drops the menu. The Escape, Ctrl+F4 and menu close paths, and the main window
 * closing, all copy the text box's SelectionStart into the view model and then await CloseAsync.
 * Find actions pass the text box's current selection, and use 0 for start and length when the text
 * box is absent.
 */
using BrailleReaderLib.Views;
using CommonLib.Helpers;
using CommonLib.Utils;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using CommonLib.Resources;

namespace App.Bookshelf
{
    public sealed class BrailleTextEditorView : BrailleReaderLib.Views.EditorView
    {
        /// <summary>
        /// Built fresh on each load and set to null on unload, so it is null whenever the view is
        /// not loaded; the Ctrl+M handler checks for that before opening it.
        /// </summary>
        private CommonLib.Views.BaseContextMenu? MenuContextuel;
        #region Public constructors

        public BrailleTextEditorView()
        {
        }

        #endregion
        /// <summary>
        /// Resolved from DataContext on every access, so if the data context is of any other type,
        /// each handler below either returns early or skips its work.
        /// </summary>
        private BrailleEditorViewModel? EditorContext => DataContext as BrailleEditorViewModel;
        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Without a matching view model nothing is subscribed or built, and the context menu
            // stays unset for this load.
            if (EditorContext == null)
            {
                return;
            }
            // Subscribed on every load and removed on every unload, so repeated load and unload
            // cycles keep exactly one subscription.
            EditorContext.SelectionChanged += OnEditorSelectionChanged;
            MenuContextuel = new CommonLib.Views.BaseContextMenu();
            InitialiseMenuContextuel();
            // Initialize cursor position
            SetCursorPosition(EditorContext.CursorPosition);
            // call base OnLoaded to refresh the text; the cursor position should be update first
            base.OnLoaded(sender, e);
        }

        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (EditorContext != null)
            {
                EditorContext.SelectionChanged -= OnEditorSelectionChanged;
            }
            MenuContextuel = null;
            base.OnUnloaded(sender, e);
        }


        /// <summary>
        /// Sets the text box cursor to the specific position.
        /// </summary>
        private void OnEditorSelectionChanged(int index, int length)
        {
            // Checked before queuing, so no dispatcher work is scheduled while the text box is not
            // available.
            if (NativeBrlTextBox == null)
            {
                return;
            }
            // Cursor position update is done with a BeginInvoke on the Dispatcher because
            // the update operation must be done after the text is selected in Refresh() method.
            // It seems there is no other option because when SelectionChanged is triggered,
            // E.Text is not up to date yet

            DispatcherHelper.Dispatcher.BeginInvoke(() =>
            {
                // Only the length is used as the caret position; the index is ignored.
                SetCursorPosition(length);
            }, System.Windows.Threading.DispatcherPriority.Input);
        }

        /// <summary>
        /// The cancel arguments are never modified, so the window close goes ahead. The cursor is
        /// saved synchronously before the first await.
        /// </summary>
        protected override async void OnMainWindowClosing(object? sender, System.ComponentModel.CancelEventArgs e)
        {
            if (EditorContext != null)
            {
                UpdateTextFromEditor();
                await EditorContext.CloseAsync();
            }
        }

        private void InitialiseMenuContextuel()
        {
            if (EditorContext == null)
            {
                return;
            }
            // Four items in this order: close, find/replace, find next and find previous. All but
            // the close item get their gesture text from FormatInputGestureText, combining a
            // keystroke string with a gesture string.
            IEnumerable<object?> subItems = [
                                                    ContextMenuUtil.CreateContextMenuItem(UiStrings.CloseLabel(), LocalizedStrings2.KeystrokeClose(), new DelegateCommand(CloseEditor)),
                                                    ContextMenuUtil.CreateContextMenuItem(UiStrings.FindReplaceLabel(), ContextMenuUtil.FormatInputGestureText(LocalizedStrings2.KeystrokeFindReplace(), LocalizedStrings.FindReplaceGesture()), new DelegateCommand(OpenFindReplaceDialog)),
                                                    ContextMenuUtil.CreateContextMenuItem(strings.FindNextLabel, ContextMenuUtil.FormatInputGestureText(LocalizedStrings2.KeystrokeFindNext(), LocalizedStrings.FindNextGesture()), new DelegateCommand(FindNext)),
                                                    ContextMenuUtil.CreateContextMenuItem(strings.FindPreviousLabel, ContextMenuUtil.FormatInputGestureText(LocalizedStrings2.KeystrokeFindPrevious(), LocalizedStrings.FindPreviousGesture()), new DelegateCommand(FindPrevious))
                                                ];

            if (NativeBrlTextBox != null)
            {
                foreach (var contextualItem in subItems)
                {
                    MenuContextuel?.Items.Add(contextualItem);
                    if (contextualItem is MenuItem contextualMenuItem)
                    {
                        // The header, a localized gesture separator and the shortcut text are
                        // joined into the automation name, so assistive tools announce the
                        // shortcut together with the label.
                        AutomationProperties.SetName(contextualMenuItem, $"{contextualMenuItem.Header}{strings.Gesture}{contextualMenuItem.InputGestureText}");
                    }
                }
                // The menu is attached only when the text box exists; otherwise the items are
                // built but no context menu is shown.
                NativeBrlTextBox.ContextMenu = MenuContextuel;
            }
        }
        private void UpdateTextFromEditor()
        {
            // The caret is taken from SelectionStart, so when text is selected the stored position
            // is the start of the selection. For example, selecting characters 5 to 9 stores 5.
            var position = NativeBrlTextBox.SelectionStart;
            EditorContext?.SetCursorPosition(position);
        }

        protected override async void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (EditorContext != null)
                {
                    // in this case we need to update the cursor position in the ViewModel before closing
                    UpdateTextFromEditor();
                    await EditorContext.CloseAsync();
                }
                e.Handled = true;
            }
        }

        protected override async void OnKeyUp(KeyEventArgs e)
        {
            if (EditorContext == null)
            {
                return;
            }
            // Shortcuts are handled on key up, and only when the modifier state matches exactly.
            // Ctrl+Shift+F, for example, does nothing here.
            switch (e.Key)
            {
                case Key.F:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        EditorContext.ShowFindReplaceDialog(NativeBrlTextBox?.SelectedText, NativeBrlTextBox?.SelectionStart ?? 0, NativeBrlTextBox?.SelectionLength ?? 0);
                    }
                    break;

                case Key.I:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        EditorContext.NoOperation();
                    }
                    break;

                case Key.M:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        if (MenuContextuel != null)
                        {
                            // Ctrl+M opens the context menu through ContextMenuUtil, using the
                            // close label to identify the target item; close is the first item
                            // added.
                            ContextMenuUtil.OpenContextMenuOnItem(MenuContextuel, UiStrings.CloseLabel());
                        }
                    }
                    break;
                case Key.F3:
                    if (Keyboard.Modifiers == ModifierKeys.None)
                    {
                        // F3 repeats the search forward and Shift+F3 backward, passing the current
                        // selection start and length along.
                        EditorContext.RepeatFind(true, NativeBrlTextBox?.SelectionStart ?? 0, NativeBrlTextBox?.SelectionLength ?? 0);
                    }
                    else if (Keyboard.Modifiers == ModifierKeys.Shift)
                    {
                        EditorContext.RepeatFind(false, NativeBrlTextBox?.SelectionStart ?? 0, NativeBrlTextBox?.SelectionLength ?? 0);
                    }
                    break;
                case Key.F4:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        UpdateTextFromEditor();
                        await EditorContext.CloseAsync();
                    }
                    break;
            }
        }
        /// <summary>
        /// The menu's close item follows the same save-then-close sequence as the Escape and
        /// Ctrl+F4 paths.
        /// </summary>
        private async void CloseEditor()
        {
            UpdateTextFromEditor();
            await EditorContext.CloseAsync();
        }

        private void OpenFindReplaceDialog()
        {
            EditorContext.ShowFindReplaceDialog(NativeBrlTextBox?.SelectedText, NativeBrlTextBox?.SelectionStart ?? 0, NativeBrlTextBox?.SelectionLength ?? 0);
        }

        /// <summary>
        /// These are the menu counterparts of F3 and Shift+F3 and pass the same selection values.
        /// </summary>
        private void FindNext()
        {
            EditorContext.RepeatFind(true, NativeBrlTextBox?.SelectionStart ?? 0, NativeBrlTextBox?.SelectionLength ?? 0);
        }

        private void FindPrevious()
        {
            EditorContext.RepeatFind(false, NativeBrlTextBox?.SelectionStart ?? 0, NativeBrlTextBox?.SelectionLength ?? 0);
        }
    }
}
