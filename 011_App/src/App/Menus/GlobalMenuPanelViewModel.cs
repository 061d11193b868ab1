/*
 * Builds a global menu panel of ten entries and runs the action behind each one. Five entries pass
 * a fixed word to the remote store's TranslateAsync and show the reply, or a fallback text, in a
 * message box. The others show the main window, open preferences, send Win+A, or drive an external
 * process by synthesizing keystrokes. That process is found by a name fragment, and its windows
 * are found by enumerating each of its threads' windows and matching titles. The checkable entry
 * keeps no state of its own; RefreshCheckedState recomputes it from whether the tracked window
 * exists.
 */
using System;
using System.Linq;
using Zaltaria.NLogger;

namespace App.Menus
{
    public sealed class GlobalMenuPanelViewModel : CommonLib.ViewModels.GlobalMenuViewModel
    {
        private readonly CommonLib.Services.Interfaces.IDialogService _dialogService;
        private readonly IRemoteFileStore _remoteFileStore;
        private readonly ILifecycle _shellService;

        public GlobalMenuPanelViewModel(
            CommonLib.Services.Interfaces.IDialogService dialogService,
            CommonLib.Services.Interfaces.INavigationService navigationService,
            IRemoteFileStore remoteFileStore,
            ILifecycle shellService
        ) : base(navigationService)
        {
            _dialogService = dialogService;
            _remoteFileStore = remoteFileStore;
            _shellService = shellService;

            // Item order here is display order. Three titles append a separator and a formatted
            // gesture to their text, so any code that finds an item by title has to match by
            // prefix.
            SetItems(new ReadOnlyItems<CommonLib.ViewModels.AbstractBaseMenuItemViewModel>(
            [
                new CommandMenuItem(
                    ResourceStrings.GetCommand1Title(),
                    new CommonLib.Utils.DelegateCommand(RunCommand1)
                ),

                new CommandMenuItem(
                    ResourceStrings.GetCommand2Title(),
                    new CommonLib.Utils.DelegateCommand(RunCommand2)
                ),

                new CommandMenuItem(
                    ResourceStrings.GetCommand3Title() + StringResources.GetString(-611990239) +
                    CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(
                        KeyGestureText.GetCommand3Title(),
                        ModifierGestureText.GetCommand3Title()
                    ),
                    new CommonLib.Utils.DelegateCommand(RunCommand3)
                ),

                new CommandMenuItem(
                    ResourceStrings.GetText020(),
                    new CommonLib.Utils.DelegateCommand(RunCommand4)
                ),

                new CommandMenuItem(
                    ResourceStrings.GetText061(),
                    new CommonLib.Utils.DelegateCommand(RunCommand5)
                ),

                new CommandMenuItem(
                    ResourceStrings.Text114,
                    new CommonLib.Utils.DelegateCommand(OpenPreferences)
                ),

                new CommandMenuItem(
                    ResourceStrings.GetText083() + StringResources.GetString(-611990239) +
                    CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(
                        KeyGestureText.GetText083(),
                        ModifierGestureText.GetText083()
                    ),
                    new CommonLib.Utils.DelegateCommand(OpenActionCenter)
                ),

                new CommandMenuItem(
                    ResourceStrings.GetText033(),
                    new CommonLib.Utils.DelegateCommand(ShowMainWindow)
                ),

                new CommonLib.ViewModels.CheckableMenuItemViewModel
                {
                    Title = ResourceStrings.GetText022() + StringResources.GetString(-611990239) +
                            CommonLib.Utils.ContextMenuUtil.FormatInputGestureText(
                                KeyGestureText.GetText022(),
                                ModifierGestureText.GetText022()
                            ),
                    CheckboxCommand = new CommonLib.Utils.DelegateCommand(OnToggleItemChecked),
                    FontSize = 12
                },

                new CommandMenuItem(
                    ResourceStrings.GetText080(),
                    new CommonLib.Utils.DelegateCommand(OpenExternalWindow)
                )
            ]));

            // Called without awaiting, so construction finishes without waiting for the
            // connection.
            remoteFileStore.ConnectAsync();

            // Registers OnCleanup so the hotkey handler from the base class is unregistered when
            // the app cleans up.
            ControlCenterApp.AddCleanupAction(OnCleanup);
        }

        /// <summary>
        /// Command items run and then hide the panel. The checkable item gets the inverse of its
        /// current check state, but the parameter is ignored by OnToggleItemChecked, which hides
        /// the panel itself only when the target process exists.
        /// </summary>
        public override void TriggerSelectedItem()
        {
            if (_selectedItem is CommandMenuItem trayItem)
            {
                trayItem.TriggerItem();
                HideWindow();
            }
            else if (_selectedItem is CommonLib.ViewModels.CheckableMenuItemViewModel menuItem)
            {
                menuItem.CheckboxCommand?.Execute(!menuItem.IsItemChecked);
            }
        }

        private void RunCommand1()
        {
            TranslateAndShow(StringResources.GetString(-611976399), ResourceStrings.GetCommand1Fallback());
        }

        private void RunCommand2()
        {
            TranslateAndShow(StringResources.GetString(-611976430), ResourceStrings.GetCommand2Fallback());
        }

        private void RunCommand3()
        {
            TranslateAndShow(StringResources.GetString(-611976459), ResourceStrings.GetText052());
        }

        private void RunCommand4()
        {
            TranslateAndShow(StringResources.GetString(-611976491), ResourceStrings.GetCommand4Fallback());
        }

        private void RunCommand5()
        {
            TranslateAndShow(StringResources.GetString(-611976513), ResourceStrings.GetText050());
        }

        /// <summary>
        /// Declared async void, so the commands return at once and each outcome is reported through
        /// the log and a message box. Outcomes: an empty reply logs a warning and shows the
        /// fallback. A reply with the prefix checked on 148 is only debug-logged and shows nothing.
        /// Any other reply shows the fallback, a separator and the reply. Cancellation or any other
        /// exception shows the fallback alone.
        /// </summary>
        private async void TranslateAndShow(string word, string fallbackMessage)
        {
            try
            {
                var result = await _remoteFileStore.TranslateAsync(word, 800);

                if (string.IsNullOrEmpty(result))
                {
                    NLogger.Warn(StringResources.GetString(-611976082) + word, StringResources.GetString(-611976141));
                    // Only this path substitutes an empty string for a null fallback; the others
                    // pass it through unchanged.
                    _dialogService.ShowGenericMessageBox(fallbackMessage ?? string.Empty);
                    return;
                }

                if (result.StartsWith(StringResources.GetString(-611976262)))
                {
                    NLogger.Debug(StringResources.GetString(-611976280) + word, StringResources.GetString(-611976141));
                    return;
                }

                _dialogService.ShowGenericMessageBox(fallbackMessage + StringResources.GetString(-611976318) + result);

            }
            catch (OperationCanceledException)
            {
                NLogger.Warn(word + StringResources.GetString(-611976324), StringResources.GetString(-611976141));
                _dialogService.ShowGenericMessageBox(fallbackMessage);
                
            }
            catch (Exception exception)
            {
                NLogger.Error(StringResources.GetString(-611976358), exception, StringResources.GetString(-611976141));
                _dialogService.ShowGenericMessageBox(fallbackMessage);
            }
        }

        public void RefreshCheckedState()
        {
            // Matches by prefix because the checkable title is its text plus a separator and
            // gesture text. If no title matches, or the first match is not checkable, nothing
            // changes.
            if (_listItems.FirstOrDefault(item =>
                    item.Title.DisplayString.StartsWith(ResourceStrings.GetText022())) is CommonLib.ViewModels.CheckableMenuItemViewModel checkableItem)
            {
                // Checked means a window of the target process has a title containing the tracked
                // text. It is false when that process is not running.
                checkableItem.IsItemChecked = IsTrackedWindowOpen();
            }
        }

        private void OpenActionCenter()
        {
            // Every key is pressed before any is released, so the system sees one chord; flag
            // 0x0002 marks a release.
            CommonLib.Utils.WindowsApi.KeybdEvent(0x5B, 0, 0x0000, 0); // L-WIN down
            CommonLib.Utils.WindowsApi.KeybdEvent(0x41, 0, 0x0000, 0); // A down
            CommonLib.Utils.WindowsApi.KeybdEvent(0x5B, 0, 0x0002, 0); // L-WIN up
            CommonLib.Utils.WindowsApi.KeybdEvent(0x41, 0, 0x0002, 0); // A up
        }

        private void OpenExternalWindow()
        {
            // An already open window whose title contains the menu item's own text is brought
            // forward instead of sending the shortcut again.
            if (TryActivateWindow(ResourceStrings.GetText080()))
            {
                return;
            }

            NLogger.Debug(StringResources.GetString(-611976552), StringResources.GetString(-611976141));

            // Subscribed before the keys are sent so that the window opened by the shortcut is
            // seen. OnWindowOpened removes itself after the first event.
            _dialogService.WindowOpenedEvent += OnWindowOpened;

            CommonLib.Utils.WindowsApi.KeybdEvent(0xA2, 0, 0x0000, 0); // CTRL down
            CommonLib.Utils.WindowsApi.KeybdEvent(0x2D, 0, 0x0000, 0); // INS down
            CommonLib.Utils.WindowsApi.KeybdEvent(0x47, 0, 0x0000, 0); // G down
            CommonLib.Utils.WindowsApi.KeybdEvent(0xA2, 0, 0x0002, 0); // CTRL up
            CommonLib.Utils.WindowsApi.KeybdEvent(0x2D, 0, 0x0002, 0); // INS up
            CommonLib.Utils.WindowsApi.KeybdEvent(0x47, 0, 0x0002, 0); // G up
        }

        private void OnToggleItemChecked(object parameter)
        {
            // Without the target process there is nothing to receive the keystrokes, so a message
            // is shown instead. The check mark is not changed here; RefreshCheckedState reconciles
            // it later.
            if (FindTargetProcess() == null)
            {
                _dialogService.ShowGenericMessageBox(ResourceStrings.GetText079());
                return;
            }

            NLogger.Debug(StringResources.GetString(-611976597), StringResources.GetString(-611976141));

            CommonLib.Utils.WindowsApi.KeybdEvent(0x2D, 0, 0x0000, 0); // INS
            CommonLib.Utils.WindowsApi.KeybdEvent(0x57, 0, 0x0000, 0); // W
            CommonLib.Utils.WindowsApi.KeybdEvent(0x2D, 0, 0x0002, 0);
            CommonLib.Utils.WindowsApi.KeybdEvent(0x57, 0, 0x0002, 0);

            HideWindow();
        }

        private void ShowMainWindow()
        {
            _shellService.ShowMainWindow();
        }

        private void OpenPreferences()
        {
            // Cleared before the main window is shown, so closing it after opening preferences
            // does not just hide it.
            ControlCenterWindow.SetHideOnClose(false);
            ShowMainWindow();
            // Queued on the UI dispatcher rather than run inline. The command runs only if the
            // main window's DataContext is a ControlCenterViewModel.
            CommonLib.Helpers.DispatcherHelper.Dispatcher.InvokeAsync(() =>
            {
                if (System.Windows.Application.Current.MainWindow.DataContext is ControlCenterViewModel viewModel)
                {
                    viewModel.UserPreferencesCommand?.Execute(null);
                }
            });
        }

        private void OnWindowOpened(object sender, EventArgs eventArgs)
        {
            if (sender is System.Windows.Automation.AutomationElement element)
            {
                // Maps the opened window to its process by comparing against each process's main
                // window handle. A window that is not a process's main window finds no process.
                int windowHandle = element.Current.NativeWindowHandle;
                var process = System.Diagnostics.Process.GetProcesses()
                    .FirstOrDefault(candidate => candidate.MainWindowHandle == windowHandle);
                // Uses the same name fragment as FindTargetProcess, so only that process's window
                // is brought to the foreground.
                if (process != null && process.ProcessName.Contains(StringResources.GetString(-611976075), StringComparison.OrdinalIgnoreCase))
                {
                    NLogger.Debug(StringResources.GetString(-611976643) + process.MainWindowTitle, StringResources.GetString(-611976141));
                    CommonLib.Utils.WindowsApi.SetForegroundWindow((IntPtr)windowHandle);
                }
            }
            // Runs whether or not the window matched, so the handler fires only once per
            // subscription.
            _dialogService.WindowOpenedEvent -= OnWindowOpened;
        }

        private static bool TryFindWindowByTitle(System.Diagnostics.Process? process, string windowTitle, out nint handle)
        {
            nint foundHandle = 0;

            // EnumThreadWindows callback. Returning false stops enumerating that thread only. The
            // outer loop still visits the remaining threads, so a match in a later thread replaces
            // an earlier one.
            bool MatchesWindowTitle(nint windowHandle, nint lParam)
            {
                int length = CommonLib.Utils.WindowsApi.GetWindowTextLength(windowHandle);
                var builder = new System.Text.StringBuilder(length);
                // The buffer size passed is length + 1 to leave room for the terminating null, so
                // the full title is read.
                CommonLib.Utils.WindowsApi.GetWindowText(windowHandle, builder, length + 1);
                if (builder.ToString().Contains(windowTitle, StringComparison.OrdinalIgnoreCase))
                {
                    foundHandle = windowHandle;
                    return false;
                }
                return true;
            }

            if (process == null)
            {
                // A missing process reports -1 and false; otherwise success means a handle above
                // zero was found.
                handle = -1;
                return false;
            }

            foreach (System.Diagnostics.ProcessThread thread in process.Threads)
                CommonLib.Utils.WindowsApi.EnumThreadWindows(thread.Id, MatchesWindowTitle, 0);

            handle = foundHandle;
            return handle > 0;
        }

        /// <summary>
        /// Searches for the window title from GetText078, which differs from the title matched by
        /// RefreshCheckedState.
        /// </summary>
        private static bool IsTrackedWindowOpen() => TryFindWindowByTitle(FindTargetProcess(), ResourceStrings.GetText078(), out _);

        private static bool TryActivateWindow(string windowTitle)
        {
            // The log shows the handle when found, or another resource string when not.
            bool found = TryFindWindowByTitle(FindTargetProcess(), windowTitle, out nint windowHandle);
            NLogger.Debug(StringResources.GetString(-611976676) + windowTitle + StringResources.GetString(-611983650) + (found ? windowHandle.ToString() : StringResources.GetString(-611976697)), StringResources.GetString(-611976141));
            // The returned value is SetForegroundWindow's result for the handle, whether or not a
            // window was found.
            return CommonLib.Utils.WindowsApi.SetForegroundWindow(windowHandle);
        }

        /// <summary>
        /// Enumerates every process on each call and returns the first whose name contains the
        /// fragment, ignoring case, or null.
        /// </summary>
        private static System.Diagnostics.Process? FindTargetProcess() => System.Diagnostics.Process.GetProcesses()
            .FirstOrDefault(candidate => candidate.ProcessName.Contains(StringResources.GetString(-611976075), StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Reports whether the base class's current selection is the checkable entry.
        /// </summary>
        public bool IsCheckableItemSelected() => _selectedItem is CommonLib.ViewModels.CheckableMenuItemViewModel;

        /// <summary>
        /// Registered in the constructor and runs at app cleanup.
        /// </summary>
        private void OnCleanup()
        {
            base.UnregisterHotKeyHandler();
        }
    }
}
