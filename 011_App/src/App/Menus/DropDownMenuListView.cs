/*
 * Window switcher list that builds a context menu with close and kill commands each time it loads
 * and removes it on unload. Key presses are recorded on key down and acted on at key up only for a
 * key whose key down this list saw, so a key up with no recorded key down does nothing. Enter
 * triggers the selected item, Escape hides the window and Delete closes the application.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using CommonLib.Utils;
using CommonLib.Views;

namespace App.Menus
{
    /// <summary>
    /// Represents the menu list view of the window switcher.
    /// </summary>
    /// <seealso cref="BaseMenuListView" />
    public sealed class DropDownMenuListView : BaseMenuListView
    {
        /// <summary>
        /// Keys whose key down reached this list and whose key up has not yet been handled; being a
        /// set, a repeated key down of a held key is kept only once.
        /// </summary>
        private readonly HashSet<Key> _pressedKeys = new HashSet<Key>();
        public DropDownMenuListView()
        {
            Loaded += OnListViewLoaded;
            Unloaded += OnListViewUnloaded;
        }
        private WindowSwitcherViewModel? ViewModel => DataContext as WindowSwitcherViewModel;
        private void OnListViewLoaded(object sender, RoutedEventArgs e)
        {
            // Subscribed here and removed on unload, so each load and unload cycle adds and
            // removes the handler once.
            KeyUp += OnKeyUp;
            BaseContextMenu contextMenu = new BaseContextMenu();
            // Commands are read from the view model at load time; if the data context is not a
            // WindowSwitcherViewModel yet, the menu items get null commands.
            foreach (object menuItem in new object[]
                     {
                         ContextMenuUtil.CreateContextMenuItem(
                             ResourceStrings.Text027,
                             ContextMenuUtil.FormatInputGestureText(
                                 KeyGestureText.GetText(),
                                 ModifierGestureText.GetText()),
                             ViewModel?.CloseApplicationCommand, false, false),
                         new Separator(),
                         ContextMenuUtil.CreateContextMenuItem(
                             ResourceStrings.GetText047(), string.Empty,
                             ViewModel?.KillApplicationCommand, false, false)
                     })
            {
                contextMenu.Items.Add(menuItem);

                if (menuItem is MenuItem item)
                {
                    // The automation name joins header and gesture text, e.g. "Close, Ctrl+W", so
                    // a screen reader announces the shortcut too.
                    AutomationProperties.SetName(item, $"{item.Header}, {item.InputGestureText}");
                }
            }
            ListViewItems.ContextMenu = contextMenu;
        }
        private void OnListViewUnloaded(object sender, RoutedEventArgs e)
        {
            KeyUp -= OnKeyUp;
            ListViewItems.ContextMenu = null;
            // Clearing stops a key held down during unload from counting as pressed after the next
            // load.
            _pressedKeys.Clear();
        }
        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);
            if (!_pressedKeys.Contains(e.Key))
            {
                _pressedKeys.Add(e.Key);
            }
        }
        protected override void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Remove returns false when no key down was recorded for this key, so stray key ups
            // are ignored and each key down triggers at most one action.
            if (!_pressedKeys.Remove(e.Key) || ViewModel is null)
            {
                return;
            }
            switch (e.Key)
            {
                case Key.Enter:
                    ViewModel.TriggerSelectedItem();
                    break;
                case Key.Escape:
                    ViewModel.HideWindow();
                    break;
                case Key.Delete:
                    ViewModel.CloseApplication();
                    break;
            }
        }
    }
}
