/*
 * Hosts the app's navigation views full-screen and watches the keyboard system-wide through a
 * low-level hook installed in the constructor. The first LicensedMainWindowViewModel set as
 * DataContext triggers one-time setup: it subscribes to the navigation service, shows the home
 * view and starts licensing. Navigation events then swap views inside ContentGrid. The static hook
 * callback tracks Ctrl, Alt and Enter in static flags shared by every instance, and turns
 * Ctrl+Alt+H into a back navigation. A window-message hook added once the native handle exists
 * marks WM_CLOSE carrying a particular wParam so the exit dialog is skipped. OnClosed detaches
 * everything the other steps attached.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;
using Microsoft.Extensions.DependencyInjection;
using static CommonLib.Utils.WindowsApi;

namespace PowerMenu;

[SuppressMessage("Design", "CA1001:Types that own disposable fields should be disposable", Justification = "Inappropriate rule")]
public sealed partial class ShellWindow : Window
{
    private const int WM_CLOSE = 0x0010;
    private const int WM_KEYDOWN = 0x0100;
    private const int WM_KEYUP = 0x0101;
    private const int WM_SYSKEYDOWN = 0x0104;
    private const int WM_SYSKEYUP = 0x0105;
    /// <summary>
    /// Compared with WM_CLOSE's wParam in WindowHandleMessage to set BypassExitDialog.
    /// </summary>
    private const int CloseWithoutDialogCommand = 0xAFFF;

    private const int VK_RETURN = 0x0D;
    private const int VK_H = 0x48;
    private const int VK_LCONTROL = 0xA2;
    private const int VK_RCONTROL = 0xA3;
    private const int VK_LMENU = 0xA4;
    private const int VK_RMENU = 0xA5;

    private static INavigationService? s_navigationService;
    private static bool s_isControlDown;
    private static bool s_isAltDown;
    /// <summary>
    /// Set on Enter key-up; lets the next Enter key-down re-check the foreground window even after
    /// IsMainWindowActive has become false.
    /// </summary>
    private static bool s_enterReleased = false;

    public static bool IsMainWindowActive = true;

    /// <summary>
    /// Held in a static readonly field so the delegate handed to native code stays referenced for
    /// the whole process.
    /// </summary>
    private static readonly LowLevelKeyboardProc s_proc = HookCallback;
    private static IntPtr s_hookId = IntPtr.Zero;

    private HwndSource? m_hwndSource;

    private bool m_isLoaded;

    private LicensedMainWindowViewModel? ViewModel => DataContext as LicensedMainWindowViewModel;

    public static event Action BackRequested = default!;
    public static void RaiseBackRequested()
    {
        BackRequested?.Invoke();
    }

    public ShellWindow()
    {
        InitializeComponent();
        // Stores the handle SetHook returns; HookCallback passes it to CallNextHookEx and
        // FreeResource passes it to UnhookWindowsHookEx.
        s_hookId = SetHook(s_proc);

        DataContextChanged += OnDataContextChangedAsync;
        StateChanged += OnStateChanged;

        SourceInitialized += OnSourceInitialized;
    }

    private async void OnDataContextChangedAsync(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (ViewModel is LicensedMainWindowViewModel)
        {
            // One-time setup runs on the first LicensedMainWindowViewModel only. OnClosed uses the same flag to
            // know whether these handlers were attached.
            if (!m_isLoaded)
            {
                m_isLoaded = true;
                Activated += OnActivated;


                // Stored statically because the static HookCallback also navigates with it; before
                // this line runs, its Ctrl+Alt+H path has no service to call.
                s_navigationService = Microsoft.Extensions.DependencyInjection.ServiceProviderServiceExtensions.GetRequiredService<INavigationService>(MainApplication.Host.Services);
                s_navigationService.OnNavigationEvent += OnNavigationEvent;

                ViewModel.NavigateToHome();


                ViewModel.StartLicensingInBackground();
            }
        }
    }


    private void OnStateChanged(object? sender, EventArgs e)
    {
        NLogger.Debug($"Window state changed to {WindowState}");
        if (WindowState != WindowState.Minimized)
        {
            // Queued at Background priority so focus is taken after the state change has been
            // processed.
            DispatcherHelper.Dispatcher.BeginInvoke(Focus, DispatcherPriority.Background);
        }
    }


    private void OnNavigationEvent(object? sender, NavigationContext e)
    {
        // Focusable is false so keyboard focus goes to the hosted view rather than its wrapper.
        var contentControl = new ContentControl { Content = e.ViewModel, Focusable = false };
        // The new view goes in at index 0, pushing the previous one to index 1. Because later Grid
        // children render above earlier ones, the removal below is what reveals the new view; a
        // Boot navigation keeps the older children and their content stays on top.
        ContentGrid.Children.Insert(0, contentControl);


        if (e.NavigationType != NavigationType.Boot && ContentGrid.Children.Count > 1)
        {
            ContentGrid.Children.RemoveAt(1);
        }
    }

    private void OnActivated(object? sender, EventArgs e)
    {

        NLogger.Debug($"MainWindow Activated with state: {WindowState}");
        if (WindowState != WindowState.Maximized)
        {

            // ApplicationIdle makes this run after pending work, so maximizing comes after the
            // Loaded-priority call below.
            DispatcherHelper.Dispatcher.BeginInvoke(() =>
            {

                WindowState = WindowState.Maximized;
                NLogger.Debug("Restore maximinzed window");
            }, DispatcherPriority.ApplicationIdle);
        }
        
        DispatcherHelper.Dispatcher.BeginInvoke(() =>
        {

            ViewModel?.MainWindowActivated();
        }, DispatcherPriority.Loaded);
    }


    protected override void OnClosed(EventArgs e)
    {
        NLogger.Info("Close Main window");
        StateChanged -= OnStateChanged;

        DataContextChanged -= OnDataContextChangedAsync;

        SourceInitialized -= OnSourceInitialized;

        if (m_isLoaded)
        {
            Activated -= OnActivated;
            if (s_navigationService != null)
            {
                s_navigationService.OnNavigationEvent -= OnNavigationEvent;
            }
        }

        // SafeInvoke wraps the cleanup call so the base OnClosed below is still reached.
        ActionHelper.SafeInvoke(FreeResource);

        base.OnClosed(e);
    }

    private void FreeResource()
    {
        m_hwndSource?.RemoveHook(WindowHandleMessage);
        m_hwndSource = null;
        UnhookWindowsHookEx(s_hookId);
    }

    private void OnSourceInitialized(object? sender, EventArgs e)
    {
        IntPtr handle = new WindowInteropHelper(this).Handle;
        m_hwndSource = HwndSource.FromHwnd(handle);
        // The handle only exists from SourceInitialized on, which is why the hook is added here
        // and not in the constructor.
        m_hwndSource?.AddHook(WindowHandleMessage);
    }


    private static IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
    {
        // Reads the first 32-bit field of the structure lParam points to and uses it as the
        // virtual-key code.
        int vkCode = Marshal.ReadInt32(lParam);

        // Key-up state is cleared before the key-down checks below; a release clears Ctrl or Alt,
        // and Enter release sets s_enterReleased.
        if (wParam == WM_KEYUP || wParam == WM_SYSKEYUP)
        {
            switch (vkCode)
            {
                case VK_RETURN:
                    s_enterReleased = true;
                    break;
                case VK_LCONTROL:
                case VK_RCONTROL:
                    s_isControlDown = false;
                    break;
                case VK_LMENU:
                case VK_RMENU:
                    s_isAltDown = false;
                    break;
            }
        }

        if (nCode >= 0 && (wParam == WM_KEYDOWN || wParam == WM_SYSKEYDOWN))
        {
            switch (vkCode)
            {
                case VK_RETURN:
                    // Trace: with the main window in front, Enter keeps IsMainWindowActive true;
                    // pressed over another window, it becomes false. Further key-downs are then
                    // ignored until a key-up sets s_enterReleased, which allows one more check.
                    if (IsMainWindowActive || s_enterReleased)
                    {
                        s_enterReleased = false;
                        IsMainWindowActive = IsMainWindowInForeground();
                    }

                    break;
                case VK_H:
                    if (s_isControlDown && s_isAltDown)
                    {
                        IntPtr foregroundWindow = GetForegroundWindow();
                        // One extra character of capacity leaves room for the terminator
                        // GetWindowText writes.
                        var header = new StringBuilder(GetWindowTextLength(foregroundWindow) + 1);
                        GetWindowText(foregroundWindow, header, header.Capacity);
                        var fgWindowTitle = header.ToString();

                        // Titles that match route the request to BackRequested subscribers; any
                        // other foreground window gets back navigation to HomeMenuViewModel.
                        if (fgWindowTitle == strings.SearchResults + " - " + StatusResources.PRODUCT_TITLE_STR || fgWindowTitle == StatusResources.PRODUCT_TITLE_STR)
                        {
                            RaiseBackRequested();
                        }
                        else
                        {

                            s_navigationService?.NavigateBack(typeof(HomeMenuViewModel));
                        }
                    }
                    break;
                case VK_LCONTROL or VK_RCONTROL:
                    s_isControlDown = true;
                    break;
                case VK_LMENU or VK_RMENU:
                    s_isAltDown = true;
                    break;
            }
        }

        // Every event is passed on to the next hook, so keys reach other applications too.
        return CallNextHookEx(s_hookId, nCode, wParam, lParam);
    }


    private nint WindowHandleMessage(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
    {
        if (msg == WM_CLOSE && wParam == CloseWithoutDialogCommand && ViewModel != null)
        {
            ViewModel.BypassExitDialog = true;
        }

        // handled is left false and zero is returned, so WPF goes on to process the close
        // normally.
        return IntPtr.Zero;
    }

    /// <summary>
    /// Returns true only when the foreground window belongs to this process and is exactly the
    /// application's MainWindow; a missing MainWindow, a failed thread lookup or another process's
    /// window yields false.
    /// </summary>
    private static bool IsMainWindowInForeground() 
    {
        if (Application.Current?.MainWindow is not Window mainWindow) 
        {
            return false;
        }
        IntPtr hwnd = GetForegroundWindow();
        uint pid;
        if (GetWindowThreadProcessId(hwnd, out pid) == 0) 
        {
            return false;
        }
        if ((int)pid != Environment.ProcessId)
        { 
            return false;
        }
        var handle = new WindowInteropHelper(mainWindow).Handle;
        if (hwnd != handle)
        {
            return false;
        }
        return true;
    }
}
