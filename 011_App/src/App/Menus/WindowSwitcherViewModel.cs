/*
 * Lists the visible top-level windows of running applications as menu items and lets the user
 * switch to, close or kill the selected one. RefreshItems calls GetProcesses, which uses
 * FindWindowAndFilter to walk every top-level window through EnumWindows, drop the ones that
 * should not be listed, and key the rest by handle, then swaps the first two entries. The windows
 * are wrapped in ProcessItemViewModel instances and passed to SetItems. Closing or killing removes
 * and disposes the selected item and refocuses the list. CloseApp disposes and clears all items;
 * TriggerSelectedItem and Dispose both call it, and the constructor registers a cleanup action
 * that disposes the view model on application exit.
 */
using System.Diagnostics;
using System.Text;
using System.Windows.Interop;
using CommonLib.Extensions;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;

namespace App.Menus;

public sealed class WindowSwitcherViewModel : GlobalMenuViewModel, IDisposable {
    /// <summary>
    ///     Closes the selected application.
    /// </summary>
    private DelegateCommand _mCloseApplicationCommand;

    /// <summary>
    ///     Kills the selected application.
    /// </summary>
    private DelegateCommand _mKillApplicationCommand;

    /// <summary>
    /// Main window handle shared by every instance; it stays 0 until the first constructor runs and
    /// is then compared with each enumerated window to set the isHackCenter flag.
    /// </summary>
    private static nint _sHackCenterHandle;

    public WindowSwitcherViewModel(INavigationService navigationService) : base(navigationService) {
        CloseApplicationCommand = new DelegateCommand(CloseApplication);
        KillApplicationCommand = new DelegateCommand(KillApplication);

        //This is a hack and I hope it would never happen.
        //Find window with Control Center title is not reliable since other apps may contain
        //hacking center title as well
        if (_sHackCenterHandle == 0)
            _sHackCenterHandle = new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;

        //Cleans up when the application quits
        ControlCenterApp.AddCleanupAction(() => {
            // Dispose runs first, so the listed items are released before the hotkey handler is
            // unregistered.
            Dispose();
            UnregisterHotKeyHandler();
        });
    }

    /// <summary>
    ///     Closes the application
    /// </summary>
    public DelegateCommand CloseApplicationCommand {
        get => _mCloseApplicationCommand;
        set => _mCloseApplicationCommand = value;
    }

    /// <summary>
    ///     Kills the application
    /// </summary>
    public DelegateCommand KillApplicationCommand {
        get => _mKillApplicationCommand;
        set => _mKillApplicationCommand = value;
    }

    /// <summary>
    ///     Load the list of items
    /// </summary>
    public void RefreshItems() {
        var listWindows = GetProcesses();
        if (listWindows.Count > 0) {
            // Each entry is the title plus its process id, for example "Notepad (PID: 1234)",
            // joined with a localized separator.
            var processNames = string.Join(LocalStrings.GetLocalStr(6575),
                listWindows.Select(x => $"{x.Title} (PID: {x.GetProcess().Id})"));
            NLogger.Info(
                $"Adding a list of {listWindows.Count} applications for Modal view :{processNames}");
        }
        else {
            NLogger.Info(@"Could not find any application to list");
        }

        SetItems(listWindows.Select(x => new ProcessItemViewModel(x)));
    }

    public override void TriggerSelectedItem() {
        // A null selection, or one of another type, returns without doing anything.
        if (_selectedItem is not ProcessItemViewModel itemViewModel) return;

        NLogger.Debug("Triggering (switching): " + itemViewModel.Title.DisplayString);
        itemViewModel.TriggerItem();
        HideWindow();
        // Disposes and clears every item after switching, so RefreshItems must run again before
        // the list is shown.
        CloseApp();
    }

    /// <summary>
    ///     Closes the selected application
    /// </summary>
    public void CloseApplication() {
        if (_selectedItem is not ProcessItemViewModel itemViewModel) return;
        try {
            NLogger.Info("Closing app : " + itemViewModel.Title.DisplayString);
            itemViewModel.CloseMainWindow();
        }
        catch (Exception e) {
            NLogger.Error("Could not close application, windows order might not be refreshed: " +
                          itemViewModel.Title.DisplayString, e);
        }
        finally {
            // Runs even when the close call throws, so an application that fails to close is still
            // dropped from the list and disposed.
            _ = ListItems.Remove(itemViewModel);
            itemViewModel.Dispose();
            NotifyItemsChanged();
        }
    }

    /// <summary>
    ///     Kills the selected application
    /// </summary>
    public void KillApplication() {
        if (_selectedItem is not ProcessItemViewModel itemViewModel) return;
        try {
            NLogger.Info("Killing app : " + itemViewModel.Title.DisplayString);
            itemViewModel.KillProcess();
        }
        catch (Exception e) {
            NLogger.Error("Could not kill application, windows order might not be refreshed: " +
                          itemViewModel.Title.DisplayString, e);
        }
        finally {
            _ = ListItems.Remove(itemViewModel);
            itemViewModel.Dispose();
            NotifyItemsChanged();
        }
    }

    /// <summary>
    ///     Notifies that the list of items changed and restores the focus
    /// </summary>
    public void NotifyItemsChanged() {
        NLogger.Debug($"Refresh List Requested, remaining numbers of items : {ListItems.Count}");
        OnPropertyChanged(nameof(ListItems));
        // The focus command is optional; when it is not set, only the property change is raised.
        ListItemsFocusCommand?.Execute(null);
    }

    public void Dispose() {
        CloseApp();
        GC.SuppressFinalize(this);
    }

    /// <summary>
    ///     Loads the applications with a visible UI
    /// </summary>
    private static List<ProcessWindow> GetProcesses() {
        var result = FindWindowAndFilter();
        SwapFirstAndSecond(result);
        return result;
    }

    private static void SwapFirstAndSecond(List<ProcessWindow> list) {
        // With fewer than two entries nothing changes; [A, B, C] becomes [B, A, C].
        if (list.Count > 1) (list[0], list[1]) = (list[1], list[0]);
    }

    /// <summary>
    ///     Disposes the listed items and clears the list
    /// </summary>
    private void CloseApp() {
        // Only items that implement IDisposable are disposed, but all of them are cleared.
        _listItems.ForEach(item => {
            if (item is IDisposable disposable) disposable.Dispose();
        });
        _listItems.Clear();
    }

    private static List<ProcessWindow> FindWindowAndFilter() {
        var appDictionary = new Dictionary<nint, ProcessWindow>();
        // Every path through the callback returns true, so a failure on one window skips only that
        // window and the enumeration goes on.
        _ = WindowsApi.EnumWindows((hWnd, _) => {
            try {
                var res = WindowsApi.DwmGetWindowAttribute(hWnd, WindowsApi.DwmWindowAttributeCloaked, out var cloakedState,
                    sizeof(int));
                // A nonzero result means the cloaked state could not be read, so the window is
                // skipped.
                if (res != 0) {
                    NLogger.Error(
                        $"Error getting DWM window attribute Cloaked for window handle {hWnd}, Error code: {res}");
                    return true;
                }

                // For an owned window this is replaced by the owner's title length further down.
                var titleLength = WindowsApi.GetWindowTextLength(hWnd);

                var stylesCurrent = WindowsApi.GetWindowLong(hWnd, WindowsApi.GwlExstyle);
                var isToolStyle = (stylesCurrent & WindowsApi.WsExToolwindow) != 0;

                var parent = WindowsApi.GetWindow(hWnd, WindowsApi.GwOwner);
                var hasParent = parent > 0;
                var parentIsTool = false;
                if (hasParent) {
                    parentIsTool = (WindowsApi.GetWindowLong(parent, WindowsApi.GwlExstyle) &
                                    WindowsApi.WsExToolwindow) != 0;
                    // Owned windows are titled and keyed by their owner, so the owner's title
                    // length is the one used.
                    titleLength = WindowsApi.GetWindowTextLength(parent);
                }

                // A window is skipped if it is the shell window, invisible, cloaked, a tool window
                // or owned by one, already recorded, or unowned with an empty title. An owned
                // window whose owner has an empty title still passes.
                if (hWnd == WindowsApi.GetShellWindow() || !WindowsApi.IsWindowVisible(hWnd) || cloakedState != 0
                    || titleLength == 0 && !hasParent ||
                    isToolStyle || parentIsTool || appDictionary.ContainsKey(hWnd)) {
                    return true;
                }

                // A result of 0 means the thread and process id could not be read.
                var result = WindowsApi.GetWindowThreadProcessId(hWnd, out var processId);

                if (result == 0) {
                    NLogger.Error($"HWND : {hWnd}, Error in window thread process id : {result}");
                    return true;
                }

                // If no process has this id, GetProcessById throws ArgumentException, which the
                // first catch below logs.
                var process = Process.GetProcessById((int)processId);
                if (process.HasExited) {
                    process.Dispose();
                    return true;
                }

                // Because owned windows use the owner's handle as the key, several windows with
                // the same owner become a single entry, and TryAdd keeps the first one.
                nint handle;
                if (hasParent) handle = parent;
                else handle = hWnd;

                // One extra character leaves room for the terminating null that GetWindowText
                // writes.
                var title = new StringBuilder(titleLength + 1);
                res = WindowsApi.GetWindowText(handle, title, titleLength + 1);

                var displayedTitle = "";
                // A zero result with a last error of 0 means the text was empty, not that the call
                // failed. In both cases the process name is used as the title, or the resource
                // text if the name is blank.
                if (res == 0) {
                    var error = WindowsApi.GetLastError();
                    if (error != 0)
                        NLogger.Error(
                            $"HWND : {handle}, Error in window thread process id : {error}, Process: {process.ProcessName}");
                    else
                        NLogger.Debug(
                            $"HWND : {handle}, No window might not exist anymore for process {process.ProcessName}");

                    displayedTitle = !string.IsNullOrWhiteSpace(process.ProcessName)
                        ? process.ProcessName
                        : ResourceStrings.GetText104();
                }
                else {
                    displayedTitle = title.ToString();
                }

                var isHackCenter = hWnd == _sHackCenterHandle;

                appDictionary.TryAdd(handle,
                    new ProcessWindow(displayedTitle, process, hWnd, isHackCenter));
            }
            catch (ArgumentException e) {
                NLogger.Error($"[IGNORED] Could not find process for window {hWnd}, most probably closed already", e);
            }
            catch (Exception e) {
                NLogger.Error($"Could not read App information for window {hWnd}", e);
            }

            return true; // continue enumeration
        }, 0);

        // The list holds one ProcessWindow for each distinct key handle that passed the filters.
        var resultWindow = appDictionary.Values.ToList();

        return resultWindow;
    }
}
