/*
 * Connects a read-only book text box, its buttons, its context menu and the media keys to the
 * BookReaderViewModel in the DataContext. Loaded subscribes the control events, registers the
 * media hotkeys once the window has a handle, and gives the view model commands for focus and
 * caret placement. Unloaded undoes each of these steps. Key handling is split between the
 * control's bubbling key events and the text box's preview events. Both share the _pressedKeys
 * set, so each key-up is paired with its key-down, and most actions run on key release. The
 * context menu and keyboard handler are rebuilt from the view model whenever the DataContext
 * changes or a refresh is requested.
 */
using CommonLib.Helpers;
using CommonLib.Utils;
using CommonLib.Views;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace App.Bookshelf
{
    /// <summary>
    /// Interaction logic for BookNavigationView.xaml
    /// </summary>
    public sealed partial class BookNavigationView : UserControl
    {
        /// <summary>
        /// Key codes for the three media keys, each registered with HotKeyHandler with modifier 0
        /// and its own id (1, 2 or 3).
        /// </summary>
        private const int VK_MEDIA_NEXT_TRACK = 0xB0;
        private const int VK_MEDIA_PREV_TRACK = 0xB1;
        private const int VK_MEDIA_PLAY_PAUSE = 0xB3;

        /// <summary>
        /// Created once in the constructor and reused. Its items are cleared and refilled on every
        /// UpdateContextMenu, and it is attached to the text box only when the view model supplies
        /// a menu model.
        /// </summary>
        private readonly BaseContextMenu ContextMenu;
        /// <summary>
        /// Holds the handler taken from VM.MenusVM so its listeners can later be removed from that
        /// same instance, even after the DataContext has moved on.
        /// </summary>
        private IKeyboardHandler? CurrentModel;
        /// <summary>
        /// Holds the menu model whose subscriptions must be undone before a new one is taken.
        /// </summary>
        private ContextMenuHandlerBase? ContextMenuModel;
        /// <summary>
        /// Keys seen going down and not yet released. A key-down already in the set is treated as
        /// auto-repeat and swallowed, and a key-up not in the set is ignored. The set is emptied on
        /// focus changes and when the menu opens, so no stale entry blocks the next press.
        /// </summary>
        private HashSet<Key> _pressedKeys = [];
        /// <summary>
        /// True while the preview key-up handler awaits the keyboard model, so View_KeyUp leaves
        /// the same key alone.
        /// </summary>
        private bool isProcessingCaretChange;
        private bool caretOnEdgeLineAtKeyDown;
        /// <summary>
        /// Last caret index passed to FindHighlightAt. It is sent as the previous position and
        /// compared with the new one, so an unchanged index is not reported twice.
        /// </summary>
        private int oldIndex;

        // HotKeyHandler instances for the media keys
        private HotKeyHandler? hotKeyPlayPause;
        private HotKeyHandler? hotKeyNextTrack;
        private HotKeyHandler? hotKeyPreviousTrack;

        /// <summary>
        /// The box is read-only with a visible caret, so the reader can move through the text but
        /// never edit it.
        /// </summary>
        public BookNavigationView()
        {
            InitializeComponent();

            contentTextBox.IsReadOnly = true;
            contentTextBox.IsReadOnlyCaretVisible = true;
            ContextMenu = new BaseContextMenu();

            // Loaded and Unloaded can fire more than once as the control enters and leaves the
            // visual tree, so all other subscriptions are paired inside them rather than made
            // here.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Null whenever the DataContext is not a BookReaderViewModel, which is why most handlers
        /// use null-conditional calls on it.
        /// </summary>
        private BookReaderViewModel? VM =>
            DataContext as BookReaderViewModel;

        private void OnLoaded(object? sender, RoutedEventArgs e)
        {
            SubscribeEvents();

            // Register hotkeys when the control is loaded, IF the window handle is available.
            var window = Window.GetWindow(this);
            if (window != null)
            {
                // A native handle exists only after the window has a PresentationSource. Until
                // then, registration is deferred to SourceInitialized.
                if (window.IsLoaded && PresentationSource.FromVisual(window) != null)
                {
                    RegisterGlobalHotkeys();
                }
                else
                {
                    // Window not fully initialized yet, register when it is.
                    window.SourceInitialized += OnWindowSourceInitialized;
                }
            }

            if (VM != null)
            {
                // The view model calls these commands back to move focus to the document or to
                // place the caret on a highlighted range.
                VM.FocusCommand = new DelegateCommand(HandleFocus, null);
                VM.HighlightingCommand = new DelegateCommand(HandleHighlighting, null);
                UpdateContextMenu();
                UpdateKeyboardHandler();
            }
        }

        /// <summary>
        /// Reverses OnLoaded. It also detaches the deferred SourceInitialized handler in case the
        /// window never finished initializing.
        /// </summary>
        private void OnUnloaded(object? sender, RoutedEventArgs e)
        {
            var window = Window.GetWindow(this);
            if (window != null)
            {
                window.SourceInitialized -= OnWindowSourceInitialized;
            }

            ClearCommands(VM);
            UnsubscribeEvents();
            UnregisterGlobalHotkeys();
        }

        /// <summary>
        /// Bubbling KeyDown and KeyUp are attached to the whole control, while the preview events
        /// go to the text box so it can filter keys before its own caret handling.
        /// </summary>
        private void SubscribeEvents()
        {
            primaryButton.Click += PrimaryButton_Click;
            previousButton.Click += PreviousButton_Click;
            secondaryButton.Click += SecondaryButton_Click;
            nextButton.Click += NextButton_Click;
            moreButton.Click += MoreButton_Click;
            KeyDown += View_KeyDown;
            KeyUp += View_KeyUp;
            contentTextBox.PreviewKeyDown += ContentTextBox_PreviewKeyDown;
            contentTextBox.PreviewKeyUp += ContentTextBox_PreviewKeyUp;
            contentTextBox.GotFocus += ContentTextBox_GotFocus;
            contentTextBox.LostFocus += ContentTextBox_LostFocus;
            contentTextBox.SelectionChanged += ContentTextBox_SelectionChanged;
            contentTextBox.PreviewMouseLeftButtonUp += ContentTextBox_PreviewMouseLeftButtonUp;
            ContextMenu.Opened += ContextMenu_Opened;
            ContextMenu.Closed += ContextMenu_Closed;
        }

        /// <summary>
        /// Also drops the listeners on the current keyboard and menu models and empties the menu,
        /// so an unloaded view no longer reacts to them.
        /// </summary>
        private void UnsubscribeEvents()
        {
            primaryButton.Click -= PrimaryButton_Click;
            previousButton.Click -= PreviousButton_Click;
            secondaryButton.Click -= SecondaryButton_Click;
            nextButton.Click -= NextButton_Click;
            moreButton.Click -= MoreButton_Click;
            KeyDown -= View_KeyDown;
            KeyUp -= View_KeyUp;
            contentTextBox.PreviewKeyDown -= ContentTextBox_PreviewKeyDown;
            contentTextBox.PreviewKeyUp -= ContentTextBox_PreviewKeyUp;
            contentTextBox.GotFocus -= ContentTextBox_GotFocus;
            contentTextBox.LostFocus -= ContentTextBox_LostFocus;
            contentTextBox.SelectionChanged -= ContentTextBox_SelectionChanged;
            contentTextBox.PreviewMouseLeftButtonUp -= ContentTextBox_PreviewMouseLeftButtonUp;
            ContextMenu.Opened -= ContextMenu_Opened;
            ContextMenu.Closed -= ContextMenu_Closed;

            RemoveKeyboardListeners();
            ClearContextMenu();
        }

        /// <summary>
        /// One-shot: it detaches itself before registering, so a later SourceInitialized does not
        /// register again.
        /// </summary>
        private void OnWindowSourceInitialized(object? sender, EventArgs e)
        {
            if (sender is Window window)
            {
                window.SourceInitialized -= OnWindowSourceInitialized;
                RegisterGlobalHotkeys();
            }
        }

        /// <summary>
        /// snapToText true yields the nearest character even when the click lands past the end of a
        /// line. A negative index is ignored, and the new index is reported together with the
        /// previous one.
        /// </summary>
        private void ContentTextBox_PreviewMouseLeftButtonUp(object? sender, MouseButtonEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                var point = e.GetPosition(textBox);
                int index = textBox.GetCharacterIndexFromPoint(point, true);
                if (index >= 0 && oldIndex != index)
                {
                    NLogger.Debug($"Mouse up at character index {index}");
                    VM?.FindHighlightAt(index, oldIndex);
                    oldIndex = index;
                }
            }
        }

        /// <summary>
        /// Covers caret moves from the keyboard and from code. The equality check skips the report
        /// when the mouse handler or SetCaretPlaceOnTextbox has already stored this index.
        /// </summary>
        private void ContentTextBox_SelectionChanged(object? sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                int caretIndex = textBox.CaretIndex;
                if (oldIndex != caretIndex)
                {
                    VM?.FindHighlightAt(caretIndex, oldIndex);
                    oldIndex = caretIndex;
                }
            }
        }

        /// <summary>
        /// Safe to call repeatedly because existing handlers are unregistered first. Without a
        /// window or handle nothing is registered. If a constructor throws
        /// InvalidOperationException partway through, for example on the second key, the handlers
        /// already created are unregistered again.
        /// </summary>
        private void RegisterGlobalHotkeys()
        {
            NLogger.Debug("Registering hotkeys.");
            try
            {
                if (hotKeyPlayPause != null || hotKeyNextTrack != null || hotKeyPreviousTrack != null)
                {
                    NLogger.Warn("Hotkeys already registered, unregistering them first.");
                    UnregisterGlobalHotkeys();
                }

                var window = Window.GetWindow(this);
                if (window == null)
                {
                    return;
                }

                IntPtr handle = new WindowInteropHelper(window).Handle;
                if (handle == IntPtr.Zero)
                {
                    NLogger.Warn("Window handle not available, hotkeys not registered.");
                    return;
                }

                hotKeyPlayPause = new HotKeyHandler(handle, 0, VK_MEDIA_PLAY_PAUSE, 1);
                hotKeyPlayPause.OnHotKeyPressed += OnPlayPauseHotKey;

                hotKeyNextTrack = new HotKeyHandler(handle, 0, VK_MEDIA_NEXT_TRACK, 2);
                hotKeyNextTrack.OnHotKeyPressed += OnNextTrackHotKey;

                hotKeyPreviousTrack = new HotKeyHandler(handle, 0, VK_MEDIA_PREV_TRACK, 3);
                hotKeyPreviousTrack.OnHotKeyPressed += OnPreviousTrackHotKey;
            }
            catch (InvalidOperationException ex)
            {
                NLogger.Error("Error registering hotkeys.", ex);
                UnregisterGlobalHotkeys();
            }
        }

        // Call this method to clean up hotkeys when the control is no longer used
        private void UnregisterGlobalHotkeys()
        {
            // Each field is set to null right after its Unregister call, so a non-null field means
            // a registration is still held.
            if (hotKeyPlayPause != null || hotKeyNextTrack != null || hotKeyPreviousTrack != null)
            {
                NLogger.Debug("Unregistering hotkeys.");
                try
                {
                    hotKeyPlayPause?.Unregister();
                    hotKeyPlayPause = null;

                    hotKeyNextTrack?.Unregister();
                    hotKeyNextTrack = null;

                    hotKeyPreviousTrack?.Unregister();
                    hotKeyPreviousTrack = null;
                }
                catch (Exception ex)
                {
                    NLogger.Error("Error unregistering hotkeys.", ex);
                }
            }
        }

        /// <summary>
        /// Rewires the menu and the keyboard handler to the new view model. The focus and
        /// highlighting commands are set only in OnLoaded.
        /// </summary>
        private void OnDataContextChanged(object? sender, DependencyPropertyChangedEventArgs e)
        {
            if (VM != null)
            {
                UpdateContextMenu();
                UpdateKeyboardHandler();
            }
        }

        /// <summary>
        /// Takes the view model explicitly so the caller decides which instance loses its commands.
        /// </summary>
        private static void ClearCommands(BookReaderViewModel? viewModel)
        {
            if (viewModel != null)
            {
                viewModel.FocusCommand = null;
                viewModel.HighlightingCommand = null;
            }
        }

        /// <summary>
        /// Removes the same method-group delegates that UpdateKeyboardHandler added. Delegates for
        /// the same method on the same instance compare equal, so removal matches them.
        /// </summary>
        private void RemoveKeyboardListeners()
        {
            if (CurrentModel != null)
            {
                CurrentModel.RemoveKeyDownHandler(OnRefreshRequested);
                CurrentModel.RemoveKeyDownHandler(AnnounceHighlighting);
                CurrentModel.UnregisterKeyHandler(OnMenuOpenRequested);
            }
        }

        private void ClearContextMenu()
        {
            ContextMenu?.Items.Clear();
            if (ContextMenuModel != null)
            {
                ContextMenuModel.Unsubscribe(OnRefreshRequested);
                ContextMenuModel.Unsubscribe(AnnounceHighlighting);
            }
        }

        /// <summary>
        /// Clearing first stops subscriptions from piling up on an old model. Because
        /// OnRefreshRequested calls this method, every refresh rebuilds the menu from
        /// VM.CurrentContextMenu.
        /// </summary>
        private void UpdateContextMenu()
        {
            ClearContextMenu();

            // Subscribe to the new model and refresh the menu content.
            ContextMenuModel = VM?.CurrentContextMenu;
            if (ContextMenuModel != null)
            {
                ContextMenuModel.Subscribe(OnRefreshRequested);
                ContextMenuModel.Subscribe(AnnounceHighlighting);
                AddMenuItems(ContextMenuModel.menuItems);
                contentTextBox.ContextMenu = ContextMenu;
            }
        }

        /// <summary>
        /// Same clear-then-attach order as UpdateContextMenu, using VM.MenusVM as the new handler.
        /// </summary>
        private void UpdateKeyboardHandler()
        {
            RemoveKeyboardListeners();

            CurrentModel = VM?.MenusVM;
            if (CurrentModel != null)
            {
                CurrentModel.AddKeyDownHandler(OnRefreshRequested);
                CurrentModel.AddKeyDownHandler(AnnounceHighlighting);
                CurrentModel.RegisterKeyHandler(OnMenuOpenRequested);
            }
        }

        private void HandleFocus(object? parameter)
        {
            FocusOnDocument();
        }

        private void HandleHighlighting(object? parameter)
        {
            // Only a System.Range parameter moves the caret. Any other value is ignored.
            if (parameter is Range range)
            {
                SetCaretPlaceOnTextbox(range);
            }
        }

        // Extracted common logic for adding menu items
        private void AddMenuItems(IEnumerable<object> items)
        {
            foreach (var item in items)
            {
                ContextMenu?.Items.Add(item);
                if (item is MenuItem menuItem)
                {
                    AutomationProperties.SetName(menuItem, $"{menuItem.Header}, {menuItem.InputGestureText}");
                }
            }
        }

        /// <summary>
        /// Announces "sentence" or "paragraph" through UI Automation on the main window, then
        /// starts navigation without awaiting its result.
        /// </summary>
        private void AnnounceHighlighting(object? sender, BookNavigationType navType)
        {
            // 1. Handle Accessibility Announcement
            UIAutomationHelper.RaiseNotification(
                navType == BookNavigationType.SENTENCE ? UiStrings.TextName_Sentence() : UiStrings.TextName_Paragraph(),
                Application.Current.MainWindow,
                "PageScroll");

            VM?.NavigateBookAsync(navType);
        }

        /// <summary>
        /// Opening the menu moves keyboard input away, so held keys are forgotten and the next
        /// key-down is not taken for a repeat.
        /// </summary>
        private void OnMenuOpenRequested(object? sender, EventArgs e)
        {
            if (ContextMenu != null)
            {
                ContextMenu.IsOpen = true;
                _pressedKeys.Clear();
            }
        }

        // ------------------------------------------------------------------
        // INPUT HANDLING
        // ------------------------------------------------------------------

        private async void View_KeyDown(object? sender, KeyEventArgs e)
        {
            // Records the key, then lets Tab and Escape through for focus movement. It blocks
            // navigation keys combined with modifiers, runs shutdown on Alt+F4, and marks every
            // other key handled.
            if (!_pressedKeys.Contains(e.Key))
            {
                _pressedKeys.Add(e.Key);
            }

            switch (e.Key)
            {
                case Key.Tab or Key.Escape:
                    break;
                case Key.End or Key.Home or Key.Left or Key.Up or Key.Right or Key.Down:
                    // Plain navigation keys stay unhandled so the text box can move the caret.
                    if (Keyboard.Modifiers != ModifierKeys.None)
                    {
                        e.Handled = true;
                    }
                    break;
                // With Alt held, WPF reports Key.System and puts the real key in SystemKey, so
                // both forms of Alt+F4 are matched.
                case Key.System when e.SystemKey == Key.F4 && Keyboard.Modifiers == ModifierKeys.Alt:
                case Key.F4 when Keyboard.Modifiers == ModifierKeys.Alt:
                    if (VM != null)
                    {
                        NLogger.Info("Escape key detected shutdown");
                        e.Handled = true;
                        // Recovery is awaited before Shutdown so it completes first.
                        await VM.RecoverFromLoadFailureAsync();
                        Application.Current.Shutdown();
                    }
                    break;
                default:
                    e.Handled = true;
                    break;
            }
        }

        private async void View_KeyUp(object? sender, KeyEventArgs e)
        {
            // Skips keys already handled by the text box preview, and keys met while that handler
            // is still awaiting the model.
            if (e.Handled || VM == null || CurrentModel == null || isProcessingCaretChange)
            {
                return;
            }

            if (!_pressedKeys.Contains(e.Key))
            {
                e.Handled = true;
                return;
            }

            _ = _pressedKeys.Remove(e.Key);
            // Hands the released key to the keyboard model, whose result decides whether the event
            // keeps bubbling.
            e.Handled = await CurrentModel.HandleKeyDownAsync(e);
        }

        /// <summary>
        /// A key-down already in the set is auto-repeat and is swallowed, so holding a key triggers
        /// its action once. Edge-line state for Up and Down is captured before the text box moves
        /// the caret.
        /// </summary>
        private void ContentTextBox_PreviewKeyDown(object? sender, KeyEventArgs e)
        {
            if (_pressedKeys.Contains(e.Key))
            {
                e.Handled = true;
                return;
            }

            _ = _pressedKeys.Add(e.Key);

            if (e.Key == Key.Up)
            {
                caretOnEdgeLineAtKeyDown = IsCaretOnFirstLine();
            }
            else if (e.Key == Key.Down)
            {
                caretOnEdgeLineAtKeyDown = IsCaretOnLastLine();
            }

            switch (e.Key)
            {
                case Key.Tab:
                case Key.Escape:
                    break;

                case Key.End:
                case Key.Home:
                case Key.Left:
                case Key.Up:
                case Key.Right:
                case Key.Down:
                    // Unmodified caret keys reach the text box. With any modifier they fall to
                    // default, so combinations such as Shift+Left never change the selection.
                    if (Keyboard.Modifiers == ModifierKeys.None)
                        break;
                    goto default;

                default:
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Runs actions on release, only for keys whose press was recorded, and removes each such
        /// key from the set.
        /// </summary>
        private async void ContentTextBox_PreviewKeyUp(object? sender, KeyEventArgs e)
        {
            if (VM == null || CurrentModel == null)
            {
                return;
            }

            if (!_pressedKeys.Contains(e.Key))
            {
                // This is a key-up event for a key we didn't see the down event for (likely a repeat from auto-repeat).
                // We mark it as handled to prevent double execution, as the key-down was already processed.
                NLogger.Debug($"Key up for {e.Key} without a matching key down; marking it as handled to avoid a double execution.");
                e.Handled = true;
                return;
            }

            // Remove the key from the tracked set upon a valid key-up event.
            _ = _pressedKeys.Remove(e.Key);

            switch (e.Key)
            {
                // Enter without Ctrl saves the resource at the current caret index.
                case Key.Enter when (Keyboard.Modifiers & ModifierKeys.Control) == 0:
                    await VM.SaveEmbeddedResourceAsync(contentTextBox.CaretIndex);
                    e.Handled = true;
                    break;
                case Key.Up when (Keyboard.Modifiers & ModifierKeys.Control) == 0:
                    if (caretOnEdgeLineAtKeyDown)
                    {
                        await VM.NavigateBookAsync(BookNavigationType.PreviousParagraph);
                        e.Handled = true;
                    }
                    break;
                // Mirror of Up, for a caret that started on the last line.
                case Key.Down when (Keyboard.Modifiers & ModifierKeys.Control) == 0:
                    if (caretOnEdgeLineAtKeyDown)
                    {
                        await VM.NavigateBookAsync(BookNavigationType.NextParagraph);
                        e.Handled = true;
                    }
                    break;
                // The text box already moved the caret on key-down, and SelectionChanged reports
                // it, so nothing more is needed here.
                case Key.End when (Keyboard.Modifiers & ModifierKeys.Control) == 0:
                case Key.Home when (Keyboard.Modifiers & ModifierKeys.Control) == 0:
                case Key.Left when (Keyboard.Modifiers & ModifierKeys.Control) == 0:
                case Key.Right when (Keyboard.Modifiers & ModifierKeys.Control) == 0:
                    break;
                default:
                    // The flag keeps View_KeyUp out while the awaits run. Menu shortcuts are tried
                    // first, and the general key handler runs only if they did not handle the key.
                    isProcessingCaretChange = true;
                    e.Handled = await CurrentModel.HandleMenuKeysAsync(e);
                    if (!e.Handled)
                    {
                        e.Handled = await CurrentModel.HandleKeyDownAsync(e);
                    }
                    isProcessingCaretChange = false;
                    break;
            }
        }

        private void ContentTextBox_GotFocus(object? sender, RoutedEventArgs e)
        {
            // Keys pressed elsewhere would otherwise leave entries whose key-ups never arrive
            // here.
            _pressedKeys.Clear();
        }

        private void ContentTextBox_LostFocus(object? sender, RoutedEventArgs e)
        {
            _pressedKeys.Clear();
        }

        private void ContextMenu_Opened(object? sender, RoutedEventArgs e)
        {
            // Media is paused while the menu is shown, and focus returns to the document when it
            // closes.
            VM?.EnsureMediaPaused();
        }

        private void ContextMenu_Closed(object? sender, RoutedEventArgs e)
        {
            FocusOnDocument();
        }

        /// <summary>
        /// After the book is reopened, the menu and keyboard models are read again from the view
        /// model and rewired.
        /// </summary>
        private async void OnRefreshRequested(object? sender, EventArgs e)
        {
            if (VM != null)
            {
                await VM.OpenAndFocusBookAsync();
            }

            UpdateContextMenu();
            UpdateKeyboardHandler();
        }

        /// <summary>
        /// focusGuard is made non-focusable first. The primary button is preferred while shown,
        /// since IsVisible also requires every ancestor to be visible; otherwise the text box gets
        /// focus.
        /// </summary>
        private void FocusOnDocument()
        {
            focusGuard.Focusable = false;
            if (primaryButton.Visibility == Visibility.Visible && primaryButton.IsVisible)
            {
                primaryButton.Focus();
            }
            else
            {
                contentTextBox.Focus();
            }
        }

        /// <summary>
        /// For a range such as Start 10, End 25 on a 100-character text, the caret goes to 10 with
        /// an empty selection and the view scrolls to that line. Storing 10 in oldIndex first lets
        /// the SelectionChanged that follows skip a second FindHighlightAt.
        /// </summary>
        private void SetCaretPlaceOnTextbox(Range chunk)
        {
            NLogger.Debug($"{nameof(contentTextBox)} Start:{chunk.Start}, End:{chunk.End}");
            try
            {
                var validStartIndex = chunk.Start is { Value: >= 0 };
                // An End beyond the text length is logged as a warning, and nothing moves.
                var validEndIndex = chunk.End.Value <= contentTextBox.Text.Length;
                if (validStartIndex && validEndIndex)
                {
                    var start = chunk.Start.Value;
                    var length = chunk.End.Value - start;
                    // An End below Start gives a negative length, so Substring throws, and the
                    // catch below logs it.
                    string selectedText = contentTextBox.Text.Substring(start, length);

                    if (oldIndex != start)
                    {
                        oldIndex = start;
                    }

                    contentTextBox.CaretIndex = start;
                    contentTextBox.SelectionStart = start;
                    contentTextBox.SelectionLength = 0;
                    var line = contentTextBox.GetLineIndexFromCharacterIndex(start);
                    NLogger.Debug($"Line index:{line}");
                    contentTextBox.ScrollToLine(line);
                    if (!contentTextBox.IsFocused)
                    {
                        _ = contentTextBox.Focus();
                    }
                }
                else
                {
                    NLogger.Warn(
                        $"Invalid text range for selection. startIndex={chunk.Start.Value}, endIndex={chunk.End.Value}, text length {contentTextBox.Text.Length}");
                }
            }
            catch (Exception ex)
            {
                NLogger.Error($"Error setting caret place for Start:{chunk.Start}, End:{chunk.End}", ex);
            }
        }

        /// <summary>
        /// The buttons call the same view model methods as the media hotkeys at the end of the
        /// class.
        /// </summary>
        private void PrimaryButton_Click(object sender, RoutedEventArgs e)
        {
            VM?.PlayMedia();
        }

        private void SecondaryButton_Click(object sender, RoutedEventArgs e)
        {
            VM?.PlayMediaWithMode(true);
        }

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            VM?.PlayMediaWithMode(false);
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            VM?.ShowGenericError();
        }

        private void MoreButton_Click(object sender, RoutedEventArgs e)
        {
            VM?.UpdateTableOfContents();
        }

        /// <summary>
        /// Line indexes are zero-based, so the first line is 0.
        /// </summary>
        private bool IsCaretOnFirstLine()
        {
            int caretIndex = contentTextBox.CaretIndex;
            int lineIndex = contentTextBox.GetLineIndexFromCharacterIndex(caretIndex);
            NLogger.Debug($"Current Line Index: {lineIndex}, Current Caret Index: {caretIndex}");
            return lineIndex == 0;
        }

        /// <summary>
        /// With 5 lines the last index is 4, so the caret is on the last line when its index equals
        /// LineCount minus one.
        /// </summary>
        private bool IsCaretOnLastLine()
        {
            int caretIndex = contentTextBox.CaretIndex;
            int lineIndex = contentTextBox.GetLineIndexFromCharacterIndex(caretIndex);
            int lineCount = contentTextBox.LineCount;
            NLogger.Debug($"Current Line Index: {lineIndex}, Total Line Count: {lineCount}");
            // Compare the current line index to the total line count minus one
            return lineIndex == lineCount - 1;
        }

        /// <summary>
        /// Play/pause, next and previous hotkeys match the primary, secondary and previous buttons
        /// respectively.
        /// </summary>
        private void OnPlayPauseHotKey()
        {
            VM?.PlayMedia();
        }

        private void OnNextTrackHotKey()
        {
            VM?.PlayMediaWithMode(true);
        }

        private void OnPreviousTrackHotKey()
        {
            VM?.PlayMediaWithMode(false);
        }
    }
}
