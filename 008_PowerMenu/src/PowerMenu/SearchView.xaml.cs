/*
 * Runs a search page: text from the search box goes through view-model commands, results show in
 * ResultsList, and a context menu and key handlers act on the selected result. The _canSearch flag
 * gates both new searches and Enter on a result. A search or an opening context menu clears it,
 * and a debounced timer sets it again. A three-slot focus cycle (search box, results list, power
 * options) is tracked by _focusIndex and moved by Tab or by menu commands. Handlers are wired in
 * OnLoaded and removed in OnUnloaded, and the context menu is built only if the view model is
 * already the DataContext when Loaded fires.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using CommonLib.Helpers;
using CommonLib.Resources;
using CommonLib.Utils;
using CommonLib.Views;

namespace PowerMenu;

/// <summary>
/// Interaction logic for SearchView.xaml
/// </summary>
public sealed partial class SearchView : UserControl
{
    #region Fields
    /// <summary>
    /// Built once per load by BuildContextMenu and emptied on unload. The pin item and the two
    /// navigation items are added to and removed from it each time it opens and closes.
    /// </summary>
    private readonly BaseContextMenu _contextMenu;
    /// <summary>
    /// Shared by every Debounce call, so the short delay after the menu closes and the long delay
    /// after a search both use this one source.
    /// </summary>
    private CancellationTokenSource _debounceTokenSource;
    private MenuItem? _pinMenuItem;
    private int _pinMenuItemIndex;
    private MenuItem? _goToTopMenuItem;
    private MenuItem? _goToBottomMenuItem;
    /// <summary>
    /// False while a search has just run or the context menu is open; while false, SearchText skips
    /// the search and Enter on a result is ignored.
    /// </summary>
    private bool _canSearch = true;
    /// <summary>
    /// Indexed by _focusIndex: slot 0 focuses the search box, slot 1 focuses the results list
    /// through the view model, slot 2 refreshes power options. It is filled in
    /// OnDataContextChanged.
    /// </summary>
    private readonly List<Action> _focusActions = new();
    /// <summary>
    /// Starts at 1, the results list, and goes back to 1 after a search, after Escape leaves a
    /// search, and when the main window is deactivated.
    /// </summary>
    private int _focusIndex = 1;
    /// <summary>
    /// Set by the menu's focus-move commands so that the focus action runs only after the menu has
    /// closed, in OnContextMenuClosed.
    /// </summary>
    private bool _focusIndexChanged;
    #endregion
    #region Constructor
    public SearchView()
    {
        InitializeComponent();

        _contextMenu = new BaseContextMenu();
        _debounceTokenSource = new CancellationTokenSource();

        // Loaded and Unloaded pair up so that every subscription made on load is removed on
        // unload. This lets the control be loaded again without doubled handlers.
        DataContextChanged += OnDataContextChanged;
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }
    #endregion
    #region Properties

    /// <summary>
    /// Null until a HomeMenuViewModel is set as DataContext; most handlers return early or use ?.
    /// in that case.
    /// </summary>
    private HomeMenuViewModel? ViewModel => DataContext as HomeMenuViewModel;

    #endregion
    #region Event handling
    private void OnLoaded(object? sender, RoutedEventArgs e)
    {
        PreviewKeyDown += OnPreviewKeyDown;
        PreviewKeyUp += OnPreviewKeyUp;
        ResultsList.MouseDoubleClick += OnResultsListMouseDoubleClick;
        ResultsList.KeyDown += OnResultsListKeyDown;
        ResultsList.KeyUp += OnResultsListKeyUp;
        ResultsList.Loaded += OnResultsListLoaded;
        SearchTextBox.GotKeyboardFocus += OnSearchTextBoxGotKeyboardFocus;

        ContextMenuOpening += OnContextMenuOpening;
        ContextMenuClosing += OnContextMenuClosing;
        _contextMenu.Closed += OnContextMenuClosed;

        // ShellWindow.BackRequested is a static event, so removing this handler in OnUnloaded
        // keeps the static event from keeping the view alive.
        ShellWindow.BackRequested += ResetSearch;

        // Needs ViewModel to be set already. If the DataContext arrives after Loaded,
        // BuildContextMenu returns early and the control gets no context menu.
        BuildContextMenu();
        if (Application.Current.MainWindow is { } mainWindow)
        {
            mainWindow.Deactivated += OnMainWindowDeactivated;
        }
    }
    private void OnUnloaded(object? sender, RoutedEventArgs e)
    {
        PreviewKeyDown -= OnPreviewKeyDown;
        PreviewKeyUp -= OnPreviewKeyUp;
        ResultsList.MouseDoubleClick -= OnResultsListMouseDoubleClick;
        ResultsList.KeyDown -= OnResultsListKeyDown;
        ResultsList.KeyUp -= OnResultsListKeyUp;
        ResultsList.Loaded -= OnResultsListLoaded;
        SearchTextBox.GotKeyboardFocus -= OnSearchTextBoxGotKeyboardFocus;

        ContextMenuOpening -= OnContextMenuOpening;
        ContextMenuClosing -= OnContextMenuClosing;
        _contextMenu.Closed -= OnContextMenuClosed;

        ShellWindow.BackRequested -= ResetSearch;

        // Clearing the items lets the next OnLoaded rebuild the menu without adding every entry a
        // second time.
        _contextMenu.Items.Clear();
        if (Application.Current.MainWindow is { } mainWindow)
        {
            mainWindow.Deactivated -= OnMainWindowDeactivated;
        }
    }

    /// <summary>
    /// Called on a back request. It returns the view model to its results, restores the app-name
    /// announcement on the first item, hides the status text and empties the search box.
    /// </summary>
    public void ResetSearch()
    {
        ViewModel?.ReturnToSearchResults();
        SetFirstItemName(StatusResources.AppName);
        StatusTextBlock.Visibility = Visibility.Collapsed;
        SearchTextBox.Clear();
    }

    /// <summary>
    /// Builds the focus cycle and gives the view model its search and clear commands, so the view
    /// model's commands call back into this view.
    /// </summary>
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (ViewModel is null)
        {
            return;
        }

        SetWindowTitle(StatusResources.AppName);

        // The third entry is a method group and stays bound to the view model present at this
        // moment. The second lambda reads ViewModel again each time it runs.
        _focusActions.Clear();
        _focusActions.AddRange(new List<Action>
        {
            () => SearchTextBox.Focus(),
            () => ViewModel?.ViewModelFocus(ResultsList.GetSelectedIndex()),
            ViewModel!.RefreshPowerOptions
        });
        // SearchText receives the command parameter as object and only runs a search when it is a
        // non-blank string.
        ViewModel!.SearchCommand = new DelegateCommand(SearchText, null);
        ViewModel!.ClearSearchCommand = new DelegateCommand(ClearSearch, null);

        AutomationProperties.SetName(SearchTextBox, strings.Search);
    }

    private void OnResultsListLoaded(object sender, RoutedEventArgs e)
    {
        SetFirstItemName(StatusResources.AppName);
    }

    /// <summary>
    /// Gives the first result container an accessible name made of the title, a separator string
    /// and the view model's first-item speech, so that a screen reader announces the title once.
    /// </summary>
    private void SetFirstItemName(string title)
    {
        if (ResultsList.GenerateContainerAtIndex(0) is ListViewItem localItem)
        {
            // Example: after a search the title is the search-results text, so the first item
            // reads as that text, then the separator, then the item speech.
            AutomationProperties.SetName(localItem, $"{title}{ResourceStringLoader.GetString(668609703)}{ViewModel?.GetFirstItemSpeech()}");
            localItem.LostFocus += OnFirstItemLostFocus;
        }
    }

    /// <summary>
    /// Puts back the plain item speech once focus leaves, and detaches itself so the title prefix
    /// is announced only on the first visit.
    /// </summary>
    private void OnFirstItemLostFocus(object sender, RoutedEventArgs e)
    {
        if (sender is ListViewItem localItem)
        {
            AutomationProperties.SetName(localItem, ViewModel?.GetFirstItemSpeech());
            localItem.LostFocus -= OnFirstItemLostFocus;
        }
    }

    /// <summary>
    /// Deactivating the main window puts the focus cycle back on the results list.
    /// </summary>
    private void OnMainWindowDeactivated(object? sender, EventArgs e)
    {
        _focusIndex = 1;
    }
    /// <summary>
    /// Queues EnableSearch to run after delay milliseconds; the _canSearch flag stays false until
    /// then.
    /// </summary>
    private void Debounce(int delay)
    {
        TimingHelper.Debounce(EnableSearch, ref _debounceTokenSource, delay);
    }

    /// <summary>
    /// Assembles the whole menu tree from the view model and this view's handlers. The pin,
    /// go-to-top and go-to-bottom items are kept in fields so the open and close handlers can
    /// insert and remove them later.
    /// </summary>
    private void BuildContextMenu()
    {
        if (ViewModel is not { } localViewModel)
        {
            return;
        }
        // Gets a plain header here; OnContextMenuOpening rewrites the header with the selected
        // app's name and picks pin or unpin each time the menu opens.
        _pinMenuItem = CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem
        (
            StatusResources.LocalizedText23(), CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(GestureKeys.PinApp(), LocalizedStrings.GetStringResource07()),
            new DelegateCommand(PinSelectedApp, null), false, false
        );
        // Built here but not added yet; AddNavigationItems places it and the go-to-bottom item
        // only while the results list has focus.
        _goToTopMenuItem = CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem
        (
            StatusResources.GoToTopText(), CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(string.Empty, LocalizedStrings.GetStringResource10()),
            new DelegateCommand(ResultsList.GoToTopOfList, null), false, false
        );

        _goToBottomMenuItem = CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem
        (
            StatusResources.LocalizedText05(), CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(string.Empty, LocalizedStrings.GetStringResource01()),
            new DelegateCommand(ResultsList.GoToBottomOfList, null), false, false
        );

        // The submenu headed by LocalizedText20 is looked up again by that header in
        // AddNavigationItems and RemoveNavigationItems, so its header text must stay the same.
        IEnumerable<object> localMenuList =
        [
            _pinMenuItem,
            CommonLib.Utils.ContextMenuUtil.CreateNestedContextMenuItem
            (
                strings.Settings, string.Empty, null,
                [
                    CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(StatusResources.LocalizedText15(), CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(GestureKeys.Options(), LocalizedStrings.OptionsShortcut()), new DelegateCommand(SendControlAltO, null), false, false),
                    CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(StatusResources.LocalizedText38(), string.Empty, new DelegateCommand(ExecuteSettingsCommand, null), false, false),
                    CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(StatusResources.LocalizedText04(), string.Empty, new DelegateCommand(ReloadItems, null), false, false),
                    CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(StatusResources.LocalizedText30(), CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(GestureKeys.Refresh(), LocalizedStrings.RefreshShortcut()), new DelegateCommand(Refresh, null), false, false),
                    CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(StatusResources.LocalizedText28(), string.Empty, new DelegateCommand(localViewModel.ConfirmResetPinnedApps, null), false, false)
                ]
            ),
            CommonLib.Utils.ContextMenuUtil.CreateNestedContextMenuItem
            (
                StatusResources.LocalizedText20(), string.Empty, null,
                [
                    CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(StatusResources.LocalizedText21(), CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(string.Empty, LocalizedStrings.GetStringResource05()), new DelegateCommand(MoveToNextFocusArea, null), false, false),
                    CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(StatusResources.LocalizedText26(), CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(string.Empty, LocalizedStrings.GetStringResource08()), new DelegateCommand(MoveToPreviousFocusArea, null), false, false),
                    CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(StatusResources.LocalizedText11(), CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(string.Empty, LocalizedStrings.GetStringResource02()), new DelegateCommand(CloseMainWindow, null), false, false)
                ]
            ),
            CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem
            (
                StatusResources.LocalizedText29(), CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(GestureKeys.ControlF12(), LocalizedStrings.GetStringResource06()),
                new DelegateCommand(SendControlF12, null), false, false
            ),
            CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem
            (
                StatusResources.LocalizedText06(), GestureKeys.ProcessCommand(),
                new DelegateCommand(ProcessCommand, null), false, false
            ),
            CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem
            (
                strings.Search, CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(GestureKeys.Search(), LocalizedStrings.GetStringResource09()),
                new DelegateCommand(FocusSearchBox, null), false, false
            ),
            CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(StatusResources.LocalizedText10(), GestureKeys.PowerAction(), new DelegateCommand(localViewModel.SendWinCShortcut, null), false, false)
        ];
        // Each MenuItem gets an accessible name of header, separator and gesture text, so its
        // shortcut is read out along with its label.
        if (ResultsList is not null)
        {
            foreach (var item in localMenuList)
            {
                _contextMenu.Items.Add(item);

                if (item is MenuItem menuItem)
                {
                    AutomationProperties.SetName(menuItem, $"{menuItem.Header}{ResourceStringLoader.GetString(668609703)}{menuItem.InputGestureText}");
                }
            }
            ContextMenu = _contextMenu;
        }
    }
    /// <summary>
    /// Opening the menu blocks searching until the closing debounce runs, so typing or Enter meant
    /// for the menu does not start a search or trigger a result.
    /// </summary>
    private void OnContextMenuOpening(object sender, RoutedEventArgs e)
    {
        if (ViewModel == null || _pinMenuItem == null) return;

        _canSearch = false;

        // Items are added when the menu opens and removed when it closes, so their presence always
        // matches the selection and focus area at that moment.
        AddPinMenuItem();
        AddNavigationItems();

        // Both branches replace the command, so the same menu item either pins or unpins depending
        // on the selected app's state.
        if (ViewModel!.IsSelectedAppPinned())
        {
            _pinMenuItem.Header = string.Format(StatusResources.LocalizedText35(), ViewModel!.GetSelectedAppName());
            _pinMenuItem.Command = new DelegateCommand(UnpinSelectedApp, null);
            return;
        }
        _pinMenuItem.Header = string.Format(StatusResources.LocalizedText23(), ViewModel!.GetSelectedAppName());
        _pinMenuItem.Command = new DelegateCommand(PinSelectedApp, null);
    }

    /// <summary>
    /// Search is enabled again 500 ms after the menu starts closing.
    /// </summary>
    private void OnContextMenuClosing(object sender, ContextMenuEventArgs e)
    {
        Debounce(500);
    }
    /// <summary>
    /// Runs the focus move that a menu command asked for, now that the menu has closed, and then
    /// strips the items that depend on the current state.
    /// </summary>
    private void OnContextMenuClosed(object sender, RoutedEventArgs e)
    {
        if (_focusIndexChanged)
        {
            InvokeFocusAction();
            _focusIndexChanged = false;
        }
        RemovePinMenuItem();
        RemoveNavigationItems();
    }
    #endregion

    /// <summary>
    /// Adds the pin item only when the selection is an app and the item is not already present, so
    /// opening the menu twice never duplicates it.
    /// </summary>
    public void AddPinMenuItem()
    {
        if (ViewModel == null) return;
        if (ViewModel!.IsSelectedItemApp() && !_contextMenu.Items.Contains(_pinMenuItem))
        {
            // Inserted at _pinMenuItemIndex within the top level of the menu.
            _contextMenu.Items.Insert(_pinMenuItemIndex, _pinMenuItem);
        }
    }

    public void RemovePinMenuItem()
    {
        if (_contextMenu.Items.Contains(_pinMenuItem))
        {
            _contextMenu.Items.Remove(_pinMenuItem);
        }
    }

    /// <summary>
    /// Inserts go-to-top and go-to-bottom right after the LocalizedText26 entry of the navigation
    /// submenu, and only when _focusIndex is 1.
    /// </summary>
    public void AddNavigationItems()
    {
        if (CommonLib.Utils.ContextMenuUtil.GetContextMenuItemByName(_contextMenu, StatusResources.LocalizedText20()) is not { } localMenu)
        {
            return;
        }

        if (_focusIndex == 1 && !localMenu.Items.Contains(_goToTopMenuItem))
        {
            var localSubMenu = CommonLib.Utils.ContextMenuUtil.GetContextSubMenuItemByName(localMenu, StatusResources.LocalizedText26());

            // If the lookup yields nothing in this submenu, IndexOf gives -1 and the pair is
            // inserted at positions 0 and 1.
            int localIndex = localMenu.Items.IndexOf(localSubMenu);

            localMenu.Items.Insert(localIndex + 1, _goToTopMenuItem);
            localMenu.Items.Insert(localIndex + 2, _goToBottomMenuItem);

            AutomationProperties.SetName(_goToTopMenuItem, $"{_goToTopMenuItem?.Header}{ResourceStringLoader.GetString(668609703)}{_goToTopMenuItem?.InputGestureText}");
            AutomationProperties.SetName(_goToBottomMenuItem, $"{_goToBottomMenuItem?.Header}{ResourceStringLoader.GetString(668609703)}{_goToBottomMenuItem?.InputGestureText}");
        }
    }

    /// <summary>
    /// Checks only the go-to-top item and removes both, since AddNavigationItems always inserts
    /// them together.
    /// </summary>
    public void RemoveNavigationItems()
    {
        if (CommonLib.Utils.ContextMenuUtil.GetContextMenuItemByName(_contextMenu, StatusResources.LocalizedText20()) is not { } localMenu)
        {
            return;
        }
        if (localMenu.Items.Contains(_goToTopMenuItem))
        {
            localMenu.Items.Remove(_goToTopMenuItem);
            localMenu.Items.Remove(_goToBottomMenuItem);
        }
    }

    /// <summary>
    /// Blank or non-string input returns before any debounce. Otherwise a search runs only when
    /// _canSearch is true, and the debounce is restarted either way.
    /// </summary>
    private async void SearchText(object? argument)
    {
        if (argument is not string localValue || string.IsNullOrWhiteSpace(localValue))
        {
            return;
        }
        if (_canSearch)
        {
            _canSearch = false;
            // A false result shows and focuses the status text. A true result renames the first
            // item for the results and sends the focus cycle back to the results list.
            if (!await ViewModel!.SearchAsync(localValue))
            {
                StatusTextBlock.Visibility = Visibility.Visible;
                StatusTextBlock.Focus();
            }
            else
            {
                StatusTextBlock.Visibility = Visibility.Collapsed;
                SetFirstItemName(strings.SearchResults);

                _focusIndex = 1;
            }
        }
        // Search stays blocked for 2000 ms after each accepted request, so repeated submits within
        // that window are dropped.
        Debounce(2000);
    }
    private static void SetWindowTitle(string title)
    {
        if (Application.Current?.MainWindow is null)
            return;
        Application.Current.MainWindow.Title = title;
    }

    /// <summary>
    /// Sets the window title and the view model's header back to the app name and empties the
    /// search box.
    /// </summary>
    private void ClearSearch()
    {
        Application.Current.MainWindow.Title = StatusResources.AppName;
        StatusTextBlock.Visibility = Visibility.Collapsed;
        SearchTextBox.Clear();
        ViewModel!.HeaderTitle = StatusResources.AppName;
    }

    private void EnableSearch()
    {
        _canSearch = true;
    }

    /// <summary>
    /// Each of these menu handlers sends one resource-string command to the view model's
    /// ExecuteCommandAsync.
    /// </summary>
    private async void ExecuteSettingsCommand()
    {
        await ViewModel!.ExecuteCommandAsync(ResourceStringLoader.GetString(668610338));
    }

    private async void ReloadItems()
    {
        await ViewModel!.ExecuteCommandAsync(ResourceStringLoader.GetString(668610371));
    }

    private async void Refresh()
    {
        await ViewModel!.ExecuteCommandAsync(ResourceStringLoader.GetString(668610399));
    }

    private async void ProcessCommand()
    {
        await ViewModel!.ExecuteCommandAsync(ResourceStringLoader.GetString(668610412));
    }

    /// <summary>
    /// A double-click acts on the selected result just as Enter does, but without the _canSearch or
    /// active-window checks.
    /// </summary>
    private void OnResultsListMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        ViewModel?.TriggerSelectedItem();
    }

    /// <summary>
    /// Wraps with modulo over the three actions: 2 goes to 0, and 0 stepping back goes to 2 because
    /// Count is added before the modulo.
    /// </summary>
    private void MoveToNextFocusArea()
    {
        _focusIndex = (_focusIndex + 1) % _focusActions.Count;
        _focusIndexChanged = true;
    }

    private void MoveToPreviousFocusArea()
    {
        _focusIndex = (_focusIndex - 1 + _focusActions.Count) % _focusActions.Count;
        _focusIndexChanged = true;
    }

    /// <summary>
    /// Runs whatever the slot at the current _focusIndex does.
    /// </summary>
    private void InvokeFocusAction()
    {
        _focusActions[_focusIndex]();
    }
    /// <summary>
    /// Tab is not marked handled, so WPF's own tab navigation still happens after the index moves.
    /// </summary>
    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Tab)
        {
            // Tabbing out of the power-options slot first runs that menu's command with false and
            // refreshes the options through slot 2, then steps the index.
            if (_focusIndex == 2)
            {
                if (PowerContent.Content is PowerOptionsMenuViewModel localPowerOptions)
                {
                    localPowerOptions.PowerOptionsCommand?.Execute(false);
                    InvokeFocusAction();
                }
            }
            // Shift+Tab moves backward, and any other modifier combination counts as forward.
            if (Keyboard.Modifiers == ModifierKeys.Shift)
            {
                MoveToPreviousFocusArea();
            }
            else
            {
                MoveToNextFocusArea();
            }
        }
    }
    /// <summary>
    /// Escape acts only when the view model reports it left a search; the view is then reset as in
    /// ResetSearch and focus goes back to the results list.
    /// </summary>
    private void OnPreviewKeyUp(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            if (ViewModel is not { } localViewModel)
            {
                return;
            }

            if (localViewModel.TryReturnFromSearch())
            {
                SetFirstItemName(StatusResources.AppName);
                StatusTextBlock.Visibility = Visibility.Collapsed;
                SearchTextBox.Clear();
                _focusIndex = 1;
            }
        }
    }

    /// <summary>
    /// Modifier tests use exact equality, so Ctrl+Shift+F or Ctrl+Alt+M do not match.
    /// </summary>
    private async void OnResultsListKeyDown(object sender, KeyEventArgs e)
    {
        if (ViewModel is not { } localViewModel)
        {
            return;
        }
        switch (e.Key)
        {
            case Key.F:
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    FocusSearchBox();
                }
                break;
            case Key.K:
                // Runs the same resource-string command as ProcessCommand.
                if (Keyboard.Modifiers == ModifierKeys.Windows)
                {
                    await localViewModel.ExecuteCommandAsync(ResourceStringLoader.GetString(668610412));
                }
                break;
            // Ctrl+M toggles the pin state of the selected app and marks the key handled.
            case Key.M:
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    if (localViewModel.IsSelectedAppPinned())
                    {
                        UnpinSelectedApp();
                    }
                    else
                    {
                        PinSelectedApp();
                    }
                    e.Handled = true;
                }
                break;
        }
    }

    /// <summary>
    /// Enter acts on a key-up, and only while the main window is active and searching is allowed,
    /// so an Enter key-up that lands during the search debounce is ignored.
    /// </summary>
    private void OnResultsListKeyUp(object sender, KeyEventArgs e)
    {
        switch (e.Key)
        {
            case Key.Enter:
                if (!ShellWindow.IsMainWindowActive || !_canSearch)
                {
                    return;
                }
                ViewModel?.TriggerSelectedItem();
                return;
            case Key.C:
                if (Keyboard.Modifiers == ModifierKeys.Windows)
                {
                    ViewModel?.SendWinCShortcut();
                }
                return;
        }
    }

    /// <summary>
    /// Each time the search box gets keyboard focus, its text is cleared.
    /// </summary>
    private void OnSearchTextBoxGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
        SearchTextBox.Clear();
    }

    /// <summary>
    /// Keeps the focus cycle in step with keyboard focus: slot 0 is the search box.
    /// </summary>
    private void FocusSearchBox()
    {
        SearchTextBox.Focus();
        _focusIndex = 0;
    }

    /// <summary>
    /// Raises an automation notification only when the view model returns a message, formatted into
    /// the LocalizedText01 template.
    /// </summary>
    private void PinSelectedApp()
    {
        if (ViewModel?.PinSelectedApp() is { } localMessage)
        {
            UIAutomationHelper.RaiseNotification(string.Format(StatusResources.LocalizedText01(), localMessage), ResultsList, ResourceStringLoader.GetString(668609711));
        }
    }

    /// <summary>
    /// Asks for unpin confirmation, then asks the view model to restore focus.
    /// </summary>
    private void UnpinSelectedApp()
    {
        ViewModel?.ConfirmUnpinSelectedApp();
        ViewModel?.RestoreFocus();
    }

    /// <summary>
    /// Sends the two key codes in the same order, first with flag value 1u and then with 3u.
    /// </summary>
    private void SendControlF12()
    {
        WindowsApi.KeybdEvent(162, 0, 1u, 0);
        WindowsApi.KeybdEvent(123, 0, 1u, 0);

        WindowsApi.KeybdEvent(162, 0, 3u, 0);
        WindowsApi.KeybdEvent(123, 0, 3u, 0);
    }

    /// <summary>
    /// Sends three key codes with flag 0u and then the same three codes, in the same order, with
    /// flag 2u.
    /// </summary>
    private void SendControlAltO()
    {
        WindowsApi.KeybdEvent(162, 0, 0u, 0);
        WindowsApi.KeybdEvent(164, 0, 0u, 0);
        WindowsApi.KeybdEvent(79, 0, 0u, 0);

        WindowsApi.KeybdEvent(162, 0, 2u, 0);
        WindowsApi.KeybdEvent(164, 0, 2u, 0);
        WindowsApi.KeybdEvent(79, 0, 2u, 0);
    }

    /// <summary>
    /// Does nothing when there is no main window.
    /// </summary>
    private void CloseMainWindow()
    {
        Application.Current.MainWindow?.Close();
    }
}
