/*
 * A pinned-apps list view that builds its own context menu when loaded and tears it down when
 * unloaded. Each time the menu opens, the first entry is shown or hidden and relabeled as pin or
 * unpin for the current selection. Keyboard shortcuts reach the same view model actions. The
 * settings entries close the list and then send a synthesized key chord. A flag shared between
 * CloseListView and OnAppDeactivated makes the main window's next deactivation after such a close
 * skip a second CloseListView call.
 */
using CommonLib;
using CommonLib.Helpers;
using CommonLib.Resources;
using CommonLib.Utils;
using CommonLib.Views;
using Zaltaria.NLogger;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;

namespace PowerMenu
{
    /// <summary>
    /// List view of the pinned apps with its context menu.
    /// </summary>
    public sealed class ContextMenuListView : BaseMenuListView
    {
        #region Private Constants

        /// <summary>
        /// Virtual-key codes used only by the synthesized chords in OpenActionsConfig and
        /// OpenPreferencesConfig.
        /// </summary>
        private const byte VirtualKeyLeftControl = 0xA2;
        private const byte VirtualKeyLeftAlt = 0xA4;
        private const byte VirtualKeyF12 = 0x7B;
        private const byte VirtualKeyO = 0x4F;
        /// <summary>
        /// Bit flags for KeybdEvent that can be combined: a release of an extended key passes
        /// KeyEventExtendedKey | KeyEventKeyUp, which is 0x1 | 0x2 = 0x3.
        /// </summary>
        private const uint KeyEventKeyDown = 0x0;
        private const uint KeyEventExtendedKey = 0x1;
        private const uint KeyEventKeyUp = 0x2;

        /// <summary>
        /// The four command ids are passed as-is to RunCommandAsync. SearchCommandId is shared by
        /// the Search menu entry and the Windows+K shortcut.
        /// </summary>
        private const string PinNotificationId = "PinSelectedApp";
        private const string ClearCommandId = "Clear";
        private const string SaveCommandId = "Save";
        private const string SearchCommandId = "Search";
        private const string ReloadCommandId = "Reload";

        #endregion // Private Constants

        #region Private Properties

        private readonly BaseContextMenu _contextMenu;
        /// <summary>
        /// This one-shot flag is set by CloseListView and cleared by the next OnAppDeactivated.
        /// That deactivation then returns without calling CloseListView on the view model again.
        /// </summary>
        private bool _canDeactivate;
        private MenuItem _pinMenuItem;
        /// <summary>
        /// Slot where UpdatePinMenuItem re-inserts the pin entry. Nothing in this class assigns it,
        /// so it keeps its default of 0.
        /// </summary>
        private int _pinMenuItemIndex;
        #endregion // Private Properties

        #region Constructor

        /// <summary>
        /// Initialize a new instance of the <see cref="ContextMenuListView"/> class.
        /// </summary>
        public ContextMenuListView()
        {
            ContainerHeight = 60;
            // The menu object lives as long as this view. OnLoaded fills it and OnUnloaded empties
            // it, so a later load does not add a second set of items.
            _contextMenu = new BaseContextMenu();
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #endregion // Constructor

        #region Private Properties

        /// <summary>
        /// The as cast yields null when DataContext is unset or of another type, which is why most
        /// members check ViewModel first.
        /// </summary>
        private PinnedAppsViewModel ViewModel => DataContext as PinnedAppsViewModel;

        #endregion // Private Properties

        #region Private Methods

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The subscriptions made here are undone one-for-one in OnUnloaded, so the handlers do
            // not stay attached to the main window after the view leaves the tree.
            ContextMenuOpening += OnContextMenuOpening;
            AddItemsToContextMenu();
            Application.Current.MainWindow.Deactivated += OnAppDeactivated;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ContextMenuOpening -= OnContextMenuOpening;
            _contextMenu.Items.Clear();
            Application.Current.MainWindow.Deactivated -= OnAppDeactivated;
        }

        /// <summary>
        /// The first deactivation after CloseListView only resets the flag, because the view model
        /// was already told to close. Any other deactivation closes the list.
        /// </summary>
        private void OnAppDeactivated(object sender, EventArgs e)
        {
            if (_canDeactivate)
            {
                _canDeactivate = false;
                return;
            }

            ViewModel?.CloseListView();
        }

        private void AddItemsToContextMenu()
        {
            // Without a view model at load time, no items are built, ContextMenu is not assigned
            // and _pinMenuItem stays null. OnContextMenuOpening checks for that null.
            if (ViewModel == null)
            {
                return;
            }

            // Create of the menu items
            _pinMenuItem = ContextMenuUtil.CreateContextMenuItem(
                StatusResources.LocalizedText23(),
                ContextMenuUtil.FormatInputGestureText(GestureKeys.PinSelectedApp(), LocalizedStrings.GetStringResource07()),
                new DelegateCommand(PinSelectedApp));
            // The pin entry comes first, at index 0, the position UpdatePinMenuItem restores it
            // to. ResetPinnedApps and SendWinCShortcut are bound to the view model present now,
            // not to a later DataContext.
            var items = new List<object>
            {
                _pinMenuItem,
                ContextMenuUtil.CreateNestedContextMenuItem(
                    strings.Settings,
                    string.Empty,
                    null,
                    new List<object>
                    {
                        ContextMenuUtil.CreateContextMenuItem(
                            StatusResources.LocalizedText15(),
                            ContextMenuUtil.FormatInputGestureText(GestureKeys.OpenPreferences(), LocalizedStrings.OptionsShortcut()),
                            new DelegateCommand(OpenPreferencesConfig)),
                        ContextMenuUtil.CreateContextMenuItem(
                            StatusResources.LocalizedText38(),
                            string.Empty,
                            new DelegateCommand(Reload)),
                        ContextMenuUtil.CreateContextMenuItem(
                            StatusResources.LocalizedText04(),
                            string.Empty,
                            new DelegateCommand(Save)),
                        ContextMenuUtil.CreateContextMenuItem(
                            StatusResources.LocalizedText30(),
                            ContextMenuUtil.FormatInputGestureText(GestureKeys.Clear(), LocalizedStrings.RefreshShortcut()),
                            new DelegateCommand(Clear)),
                        ContextMenuUtil.CreateContextMenuItem(
                            StatusResources.LocalizedText28(),
                            string.Empty,
                            new DelegateCommand(ViewModel.ResetPinnedApps))
                    }),
                ContextMenuUtil.CreateContextMenuItem(
                    StatusResources.LocalizedText29(),
                    ContextMenuUtil.FormatInputGestureText(GestureKeys.OpenActions(), LocalizedStrings.GetStringResource06()),
                    new DelegateCommand(OpenActionsConfig)),
                ContextMenuUtil.CreateContextMenuItem(
                    StatusResources.LocalizedText06(),
                    GestureKeys.SearchApps(),
                    new DelegateCommand(Search)),
                ContextMenuUtil.CreateContextMenuItem(
                    strings.Search,
                    ContextMenuUtil.FormatInputGestureText(GestureKeys.Search(), LocalizedStrings.GetStringResource09()),
                    new DelegateCommand(_ => { })),
                ContextMenuUtil.CreateContextMenuItem(
                    StatusResources.LocalizedText10(),
                    GestureKeys.NotifyChanges(),
                    new DelegateCommand(ViewModel.SendWinCShortcut))
            };

            // Add the items to the context menu
            foreach (var item in items)
            {
                _contextMenu.Items.Add(item);
                if (item is MenuItem menuItem)
                {
                    // The accessible name joins header and gesture text with a newline. A header H
                    // with gesture G becomes "H\nG", so a screen reader can announce both.
                    AutomationProperties.SetName(menuItem, $"{menuItem.Header}\n{menuItem.InputGestureText}");
                }
            }

            // ContextMenu is assigned only after all items are added.
            ContextMenu = _contextMenu;
        }

        /// <summary>
        /// The view model returns the pinned app's name, or null when nothing was pinned. Only a
        /// non-null name raises a UI Automation notification, formatted into the localized text and
        /// tagged with PinNotificationId.
        /// </summary>
        private void PinSelectedApp()
        {
            var name = ViewModel?.PinSelectedApp();
            if (name != null)
            {
                UIAutomationHelper.RaiseNotification(
                    string.Format(StatusResources.LocalizedText01(), name),
                    this,
                    PinNotificationId);
            }
        }

        private void UnpinSelectedApp()
        {
            ViewModel?.ConfirmUnpinSelectedApp();
        }

        private void OnContextMenuOpening(object sender, RoutedEventArgs e)
        {
            if (ViewModel == null || _pinMenuItem == null)
            {
                return;
            }

            // This must run before the header is set, so the pin entry is already present or
            // removed for the current selection.
            UpdatePinMenuItem();

            // This mapping of IsSelectedAppPinned to the unpin command is the same one Ctrl+M uses,
            // so the menu and the shortcut always act alike.
            if (ViewModel.IsSelectedAppPinned())
            {
                // A new DelegateCommand is created on every opening. The entry's command therefore
                // always matches the pinned state seen at that moment.
                _pinMenuItem.Header = string.Format(StatusResources.LocalizedText35(), ViewModel.GetSelectedAppTitle());
                _pinMenuItem.Command = new DelegateCommand(UnpinSelectedApp);
            }
            else
            {
                _pinMenuItem.Header = string.Format(StatusResources.LocalizedText23(), ViewModel.GetSelectedAppTitle());
                _pinMenuItem.Command = new DelegateCommand(PinSelectedApp);
            }
        }

        private void UpdatePinMenuItem()
        {
            if (ViewModel == null)
            {
                return;
            }

            // The pin entry is shown only when the selection is an app. The Contains checks keep
            // it from being inserted twice or removed when absent.
            if (ViewModel.IsSelectedItemApp())
            {
                if (!_contextMenu.Items.Contains(_pinMenuItem))
                {
                    _contextMenu.Items.Insert(_pinMenuItemIndex, _pinMenuItem);
                }
            }
            else if (_contextMenu.Items.Contains(_pinMenuItem))
            {
                _contextMenu.Items.Remove(_pinMenuItem);
            }
        }

        protected override async void OnKeyDown(object sender, KeyEventArgs e)
        {
            // The base handler runs before any of the shortcuts below.
            base.OnKeyDown(sender, e);

            if (ViewModel == null)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.C:
                    // The comparison is exact, so Windows+C alone matches and Windows+Shift+C does
                    // not. The same holds for Control+M and Windows+K.
                    if (Keyboard.Modifiers == ModifierKeys.Windows)
                    {
                        ViewModel.SendWinCShortcut();
                    }
                    break;
                case Key.M:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        // When the selection is not an app, Handled stays false and the key press
                        // keeps routing.
                        if (!ViewModel.IsSelectedItemApp())
                        {
                            break;
                        }

                        if (ViewModel.IsSelectedAppPinned())
                        {
                            UnpinSelectedApp();
                        }
                        else
                        {
                            PinSelectedApp();
                        }

                        // Only a pin or unpin through Control+M marks the event handled. Windows+C
                        // and Windows+K leave it unhandled.
                        e.Handled = true;
                    }
                    break;
                case Key.Enter:
                    ViewModel.TriggerSelectedItem();
                    e.Handled = true;
                    break;
                case Key.Escape:
                    ViewModel.GoBack();
                    e.Handled = true;
                    break;
                case Key.K:
                    if (Keyboard.Modifiers != ModifierKeys.Windows)
                    {
                        break;
                    }
                    // Because this override is async void, the handler returns at the first await
                    // that yields and the remaining work finishes later.
                    await ViewModel.RunCommandAsync(SearchCommandId);
                    break;
            }
        }

        private void OpenActionsConfig()
        {
            NLogger.Info("Opening actions config", GetType().FullName, 213);
            // The list is closed before the keys are sent, which sets _canDeactivate first.
            CloseListView();
            // Control and F12 are pressed in that order, then released in the same order, all
            // flagged as extended keys.
            WindowsApi.KeybdEvent(VirtualKeyLeftControl, 0, KeyEventExtendedKey, 0);
            WindowsApi.KeybdEvent(VirtualKeyF12, 0, KeyEventExtendedKey, 0);
            WindowsApi.KeybdEvent(VirtualKeyLeftControl, 0, KeyEventExtendedKey | KeyEventKeyUp, 0);
            WindowsApi.KeybdEvent(VirtualKeyF12, 0, KeyEventExtendedKey | KeyEventKeyUp, 0);
        }

        private void OpenPreferencesConfig()
        {
            NLogger.Info("Opening preferences config", GetType().FullName, 227);
            CloseListView();
            // Control+Alt+O is sent as three key-downs followed by three key-ups, with no
            // extended-key flag.
            WindowsApi.KeybdEvent(VirtualKeyLeftControl, 0, KeyEventKeyDown, 0);
            WindowsApi.KeybdEvent(VirtualKeyLeftAlt, 0, KeyEventKeyDown, 0);
            WindowsApi.KeybdEvent(VirtualKeyO, 0, KeyEventKeyDown, 0);
            WindowsApi.KeybdEvent(VirtualKeyLeftControl, 0, KeyEventKeyUp, 0);
            WindowsApi.KeybdEvent(VirtualKeyLeftAlt, 0, KeyEventKeyUp, 0);
            WindowsApi.KeybdEvent(VirtualKeyO, 0, KeyEventKeyUp, 0);
        }

        /// <summary>
        /// A double-click triggers the selected item without calling the base handler.
        /// </summary>
        protected override void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel?.TriggerSelectedItem();
        }

        private void CloseListView()
        {
            // The flag must be set before the view model closes so that the resulting deactivation
            // is skipped.
            _canDeactivate = true;
            ViewModel?.CloseListView();
        }

        /// <summary>
        /// Reload, Save, Clear and Search each forward their id to RunCommandAsync. As async void
        /// methods, they return to the menu command as soon as the await yields.
        /// </summary>
        private async void Reload()
        {
            await ViewModel.RunCommandAsync(ReloadCommandId);
        }

        private async void Save()
        {
            await ViewModel.RunCommandAsync(SaveCommandId);
        }

        private async void Clear()
        {
            await ViewModel.RunCommandAsync(ClearCommandId);
        }

        private async void Search()
        {
            await ViewModel.RunCommandAsync(SearchCommandId);
        }

        #endregion // Private Methods
    }
}
