/*
 * Code-behind for the control center window. The constructor wires window, keyboard and source
 * events. Once a ControlCenterViewModel becomes the DataContext, it gets the user-preferences and
 * close commands and starts licensing in the background. A static flag, shared by all instances,
 * marks the window as closed. The next activation with the flag set resets the message hook,
 * focuses the first tab, may check for updates and focuses the current menu's list. Closing is
 * cancelled and the window is hidden instead.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;

namespace App.Menus;

/// <summary>
/// Interaction logic for the control center window.
/// </summary>
public sealed partial class ControlCenterWindow
{
  #region Fields

  /// <summary>
  /// Starts true, so the first activation counts as a reopening and runs the tab setup. Activation
  /// clears it; closing or the close command sets it again.
  /// </summary>
  private static bool s_isFormOpened = true;
  /// <summary>
  /// Null until SourceInitialized supplies the native window, so every hook call uses
  /// null-conditional access.
  /// </summary>
  private HwndSource? _source;

  #endregion Fields

  #region Constructors

  /// <summary>
  /// Initializes a new instance of the <see cref="ControlCenterWindow"/> class.
  /// </summary>
  public ControlCenterWindow()
  {
    InitializeComponent();
    DataContextChanged += OnDataContextChanged;
    Activated += OnMainViewActivated;
    Loaded += OnLoaded;
    PreviewKeyDown += OnPreviewKeyDown;
    KeyDown += OnTabHeaderKeyDown;

    SourceInitialized += OnWindowSourceInitialized;
    NLogger.Info(nameof(ControlCenterWindow));
  }

  #endregion Constructors

  #region Props

  private ControlCenterViewModel? ViewModel => DataContext as ControlCenterViewModel;

  #endregion Props

  #region Methods

  public static bool GetHideOnClose()
  {
    return s_isFormOpened;
  }

  public static void SetHideOnClose(bool value)
  {
    s_isFormOpened = value;
  }

  private void OnWindowSourceInitialized(object? sender, EventArgs e)
  {
    var handle = new WindowInteropHelper(this).Handle;
    _source = HwndSource.FromHwnd(handle);
    _source?.AddHook(WindowMessageCallback);
  }

  private async void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
  {
    // Commands are attached only when the new DataContext is a ControlCenterViewModel; any other
    // value is ignored.
    if (ViewModel == null) return;
    ViewModel.UserPreferencesCommand = new DelegateCommand(ViewModel_UserPreferences);
    ViewModel.CloseWindowCommand = new DelegateCommand(OnCloseWindow);
    ViewModel.InitializeLicensingInBackground();
  }

  private async void OnMainViewActivated(object? sender, EventArgs e)
  {
    // Runs only after a close or hide. Activations while minimized or with the flag cleared leave
    // tab focus alone.
    if (WindowState == WindowState.Minimized || !GetHideOnClose()) return;
    NLogger.Info("Init tabControl on activated...");
    SetHideOnClose(false);
    // Removing before adding keeps repeated reopenings from stacking duplicate hooks.
    _source?.RemoveHook(WindowMessageCallback);
    _source?.AddHook(WindowMessageCallback);
    FocusTab(0);

    // "is false" also skips a null ViewModel. In updater mode, OnLoaded runs the update flow
    // instead.
    if (ViewModel?.IsControlCenterUpdate is false)
    {
      // The update check waits until application startup has completed.
      await ControlCenterApp.StartupCompleted.Task;
      ViewModel?.UpdaterViewModel.OnCheckForUpdatesCommand.Execute(false);
    }

    OnSelectTabControlIndex(index: 0);
  }

  protected override void OnClosing(CancelEventArgs e)
  {
    // Close is always cancelled, so this instance survives and can be shown again.
    e.Cancel = true;
    SetHideOnClose(true);
    // While a session end is requested, the window is left visible.
    if (!ControlCenterApp.GetSessionEndRequested())
      Hide();

    // The hook is dropped here and added back on the next qualifying activation.
    ActionHelper.SafeInvoke(UnSubscribeToWindowSourceInitializedEvent);
    base.OnClosing(e);
  }

  public void FocusTab(int tabIndex)
  {
    TabItem? tabItem;
    try
    {
      // An index past the items falls back to the first tab. The original index still goes to
      // GetMenuViewModel, whose default case also gives the updater view model.
      tabItem = MainTabControl.Items[tabIndex] as TabItem;
    }
    catch (ArgumentOutOfRangeException ex)
    {
      NLogger.Error($"Tab index {tabIndex} doesn't exist", ex);
      tabItem = MainTabControl.Items[0] as TabItem;
    }

    tabItem?.Focus();
    var viewModel = GetMenuViewModel(tabIndex);
    viewModel?.ViewModelFocus();
  }

  /// <summary>
  /// Maps tab positions 0 to 4 to menu view models; any other index gets the updater view model,
  /// like position 0.
  /// </summary>
  private AbstractBaseMenuViewModel? GetMenuViewModel(int tabIndex)
  {
    AbstractBaseMenuViewModel? viewModel;
    switch (tabIndex)
    {
      case 0:
        viewModel = ViewModel?.UpdaterViewModel;
        break;
      case 1:
        viewModel = ViewModel?.UserPreferencesViewModel;
        break;
      case 2:
        viewModel = ViewModel?.ManageVoicesViewModel;
        break;
      case 3:
        viewModel = ViewModel?.AddInManagerViewModel;
        break;
      case 4:
        viewModel = ViewModel?.AboutViewModel;
        break;
      default:
        viewModel = ViewModel?.UpdaterViewModel;
        break;
    }

    return viewModel;
  }

  private void OnSelectTabControlIndex(int index)
  {
    var currentIndex = MainTabControl.SelectedIndex;
    var menuViewModel = GetMenuViewModel(currentIndex);
    // Targets the currently selected tab's menu, not the index argument. It is queued at Loaded
    // priority, so it runs after higher-priority dispatcher work such as layout and rendering.
    var focus = new MenuListFocus(index, true);
    DispatcherHelper.Dispatcher.InvokeAsync(() => menuViewModel?.ListItemsFocusCommand?.Execute(focus),
      System.Windows.Threading.DispatcherPriority.Loaded);
  }

  private static bool CheckForegroundWindows()
  {
    // True only when the foreground window belongs to this process.
    WindowsApi.GetWindowThreadProcessId(WindowsApi.GetForegroundWindow(), out var foreProcessId);
    return (int)foreProcessId == Environment.ProcessId;
  }

  private void OnPreviewKeyDown(object sender, KeyEventArgs e)
  {
    // Ctrl+Tab moves forward and Ctrl+Shift+Tab moves back, handled in the preview phase. Header
    // focus is read before switching.
    if (e.Key == Key.Tab && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
    {
      e.Handled = true; // Suppress default key behavior.
      var isTabItemFocused = (MainTabControl.SelectedItem as TabItem)?.IsFocused ?? false;
      var shiftKeyPressed = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
      OnTabSelected(!shiftKeyPressed);
      // When focus was in tab content rather than on the header, the current menu's first list
      // item is focused.
      if (!isTabItemFocused) OnSelectTabControlIndex(index: 0);
    }
  }

  private void OnTabHeaderKeyDown(object sender, KeyEventArgs e)
  {
    var isTabItemFocused = (MainTabControl.SelectedItem as TabItem)?.IsFocused ?? false;
    switch (e.Key)
    {
      case Key.Right:
        // Arrows switch tabs only without modifiers and with the header focused, so arrows inside
        // content are untouched.
        if (Keyboard.Modifiers == ModifierKeys.None && isTabItemFocused)
        {
          e.Handled = true;
          OnTabSelected(true);
        }

        break;
      case Key.Left:
        if (Keyboard.Modifiers == ModifierKeys.None && isTabItemFocused)
        {
          e.Handled = true;
          OnTabSelected(false);
        }

        break;
    }
  }

  private void OnTabSelected(bool next)
  {
    var currentIndex = MainTabControl.SelectedIndex;
    var totalItems = MainTabControl.Items.Count;

    // Wraps around both ways. With 5 tabs, next from 4 gives 5 % 5 = 0, and previous from 0 gives
    // (0 - 1 + 5) % 5 = 4.
    var index = next ? (currentIndex + 1) % totalItems : (currentIndex - 1 + totalItems) % totalItems;
    FocusTab(index);
  }

  private void OnLoaded(object sender, RoutedEventArgs e)
  {
    NLogger.Info(nameof(OnLoaded));

    if (ViewModel?.IsControlCenterUpdate is true)
    {
      NLogger.Info("Loading control center in updater mode ...");
      // Started without awaiting.
      ViewModel?.RunUpdateFlowAsync();
    }
  }

  private void OnSelectedTabChanged(object sender, SelectionChangedEventArgs e)
  {
    // About items are loaded each time the About tab becomes selected.
    if (MainTabControl.SelectedItem == AboutTab) ViewModel?.AboutViewModel.LoadMenuItemsAsync();
  }

  private void ViewModel_UserPreferences(object obj)
  {
    // Position 1 is the user preferences menu in GetMenuViewModel.
    FocusTab(1);
    OnSelectTabControlIndex(index: 0);
  }

  private void OnCloseWindow(object obj)
  {
    SetHideOnClose(true);
    Hide();
  }

  /// <summary>
  /// The window's message hook: every message goes on to the window's own handling.
  /// </summary>
  private nint WindowMessageCallback(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled) => 0;

  private void UnSubscribeToWindowSourceInitializedEvent()
  {
    _source?.RemoveHook(WindowMessageCallback);
  }

  #endregion Methods
}
