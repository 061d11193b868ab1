/*
 * Shows a menu list for several view model types and routes keyboard input, plus one context menu
 * entry, to the view model in DataContext. Each data context change looks up the inner
 * ListViewItems list, hooks its KeyUp, sets the width for two view model types and rebuilds the
 * context menu. The menu's single item depends on the view model type: save for magazine lists,
 * open in browser for the bookshelf and magazine details, and none otherwise. Key handlers map
 * Up/Down, Delete, Enter, Escape and Ctrl+F to view model calls. A preview handler triggers
 * checkable items on Space or Enter and refreshes their accessible name.
 */
using Zaltaria.NLogger;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using CommonLib.Utils;
using CommonLib.ViewModels;
using ContextMenu = System.Windows.Controls.ContextMenu;
using CommonLib.Views;
using CommonLib.Resources;
using CommonLib.Helpers;
using MenuItem = System.Windows.Controls.MenuItem;

namespace App.Bookshelf
{
    public sealed partial class ItemMenuView : UserControl
    {
        /// <summary>
        /// Set on each data context change from the element named ListViewItems inside
        /// DetailContainer's content. It stays null until the first change, which is why
        /// InitializeContextMenu and UpdateCheckableItemName test it.
        /// </summary>
        private ListView? _lstView;
        /// <summary>
        /// Created once in the constructor and reused; its items are cleared and rebuilt on every
        /// data context change.
        /// </summary>
        private readonly BaseContextMenu _contextMenu;

        public ItemMenuView()
        {
            InitializeComponent();
            _contextMenu = new BaseContextMenu();
            _contextMenu.Opened += Menu_Opened;
            _contextMenu.Closed += Menu_Closed;
            KeyDown += OnUserControlKeyDown;
            KeyUp += OnUserControlKeyUp;
            PreviewKeyDown += OnUserControlPreviewKeyDown;
            DataContextChanged += OnDataContextChanged;
        }
        private DialogMenuViewModel? ContextualListViewModel => DataContext as DialogMenuViewModel;
        #region Private Methods

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Both casts throw if DetailContainer does not hold a BaseMenuListView or if the named
            // element is not a ListView.
            _lstView = (ListView)((BaseMenuListView)DetailContainer.Content).FindName("ListViewItems");
            _lstView.KeyUp += OnUserControlKeyUp;
            if (ContextualListViewModel is BookSelectionViewModel || ContextualListViewModel is BookshelfViewModel)
            {
                // The width is the work area width divided by 90 and multiplied by 100. For
                // example, a 1800-pixel work area gives 2000.
                ContextualListViewModel.Width = SystemParameters.WorkArea.Width / 90d * 100d;
            }
            InitializeContextMenu();
        }

        private void InitializeContextMenu()
        {
            // Clearing first stops items from an earlier data context from piling up when the menu
            // is rebuilt.
            _contextMenu?.Items.Clear();

            MenuItem? item = null;
            if (ContextualListViewModel is MagazineListViewModel magazineListViewModel)
            {
                // The save item has no gesture text, so its automation name is just the header
                // followed by the separator.
                item = ContextMenuUtil.CreateContextMenuItem(UiStrings.SaveLabel(), string.Empty, new DelegateCommand(_ => magazineListViewModel.SaveTemporaryFile()));

            }
            else if (ContextualListViewModel is BookshelfViewModel bookshelfViewModel)
            {
                item = ContextMenuUtil.CreateContextMenuItem(UiStrings.OpenPageInBrowserLabel(), ContextMenuUtil.FormatInputGestureText(LocalizedStrings2.KeystrokeOpenPageInBrowser(), LocalizedStrings.OpenPageInBrowserGesture()), new DelegateCommand(_ => bookshelfViewModel.OpenPageInBrowser()));
            }
            else if (ContextualListViewModel is MagazineDetailViewModel magazineDetailViewModel)
            {
                item = ContextMenuUtil.CreateContextMenuItem(UiStrings.OpenDetailInBrowserLabel(), ContextMenuUtil.FormatInputGestureText(LocalizedStrings2.KeystrokeOpenPageInBrowser(), LocalizedStrings.OpenPageInBrowserGesture()), new DelegateCommand(_ => magazineDetailViewModel.OpenPageInBrowser()));
            }
            // Without the list nothing is attached, and any item built above is dropped.
            if (_lstView != null)
            {
                if (item != null)
                {
                    _contextMenu?.Items.Add(item);
                    AutomationProperties.SetName(item, $"{item.Header}{strings.Gesture}{item.InputGestureText}");
                }
                _lstView.ContextMenu = _contextMenu;
            }
        }

        /// <summary>
        /// This handler is also attached to the inner list's KeyUp, so arrow keys reach
        /// UpdateSelectedIndex on release, after the list has handled the key down.
        /// </summary>
        private void OnUserControlKeyUp(object sender, KeyEventArgs e)
        {
            if (ContextualListViewModel == null)
            {
                return;
            }
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                ContextualListViewModel.UpdateSelectedIndex();
                e.Handled = true;
            }
        }

        private void OnUserControlKeyDown(object sender, KeyEventArgs e)
        {
            if (ContextualListViewModel == null)
            {
                return;
            }
            switch (e.Key)
            {
                case Key.Delete:
                    // Delete is handled only for the bookshelf and magazine details; for other
                    // view models it stays unhandled and keeps routing.
                    if (ContextualListViewModel is BookshelfViewModel bookshelfViewModel)
                    {
                        bookshelfViewModel.DeleteSelectedItem();
                        e.Handled = true;
                    }
                    else if (ContextualListViewModel is MagazineDetailViewModel magazineDetailViewModel)
                    {
                        magazineDetailViewModel.DeleteSelectedItem();
                        e.Handled = true;
                    }
                    break;
                case Key.Enter:
                    // Enter reaches this point only when the preview handler has not already
                    // handled it for a checkable item.
                    ContextualListViewModel?.TriggerSelectedItem();
                    e.Handled = true;
                    break;
                case Key.Escape:
                    ContextualListViewModel?.GoBack();
                    e.Handled = true;
                    break;
                case Key.F:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        if (ContextualListViewModel is CategoryListViewModel categoryListViewModel)
                        {
                            categoryListViewModel.StartSearch();
                            e.Handled = true;
                        }
                        else if (ContextualListViewModel is BookSelectionViewModel bookSelectionViewModel)
                        {
                            bookSelectionViewModel.StartSearch();
                            e.Handled = true;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs in the tunnelling phase before the list sees the key. Marking Space or Enter
        /// handled for a checkable item means it is triggered once here, and the normal KeyDown
        /// handlers, including Enter below, are skipped.
        /// </summary>
        private void OnUserControlPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (ContextualListViewModel == null)
            {
                return;
            }
            if (e.Key == Key.Space || e.Key == Key.Enter)
            {
                if (ContextualListViewModel.SelectedItem is CheckableMenuItemViewModel checkableItem)
                {
                    ContextualListViewModel.TriggerSelectedItem();
                    // After triggering, the list item's automation name is refreshed so assistive
                    // tools announce the item's new name.
                    UpdateCheckableItemName(checkableItem);
                    e.Handled = true;
                }
            }
        }

        private void Menu_Opened(object sender, RoutedEventArgs e)
        {
            if (_contextMenu == null)
            {
                return;
            }
            // An empty menu, as happens for view model types that add no item, is closed at once
            // so nothing empty is shown.
            if (_contextMenu.Items.IsEmpty)
            {
                _contextMenu.IsOpen = false;
                return;
            }
            NLogger.Debug("Context menu opened");
            _contextMenu.IsOpen = true;
            ((_contextMenu.ItemContainerGenerator.ContainerFromIndex(0) as MenuItem))?.Focus();
        }

        private void Menu_Closed(object sender, RoutedEventArgs e)
        {
            NLogger.Debug("Context menu closed");
        }

        private void UpdateCheckableItemName(CheckableMenuItemViewModel checkableItem)
        {
            var selectedItem = _lstView?.SelectedItem;
            // Only generated containers are updated; if the selected item has no container, for
            // example when it is virtualized, nothing changes.
            if (_lstView?.ItemContainerGenerator.ContainerFromItem(selectedItem) is ListBoxItem listBoxItem)
            {
                string name = checkableItem.GetCheckableName(false);
                AutomationProperties.SetName(listBoxItem, name);
                // Raises a name-change notification carrying the old and new values, so automation
                // clients already tracking the element learn of the change rather than only those
                // that read it afresh.
                UIAutomationHelper.RaisePropertyChanged(listBoxItem, AutomationElementIdentifiers.NameProperty, AutomationProperties.GetName(listBoxItem), name);
            }
        }

        #endregion Private Methods
    }
}
