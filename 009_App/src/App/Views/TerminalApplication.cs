/*
 * Allows one running copy and then starts the hosted services, the window and a global hot key.
 * The constructor looks for another copy. When one is found, it is shown or brought to the front
 * and this process exits; otherwise the dependency-injection host is built into a static field.
 * OnStartup starts that host, creates the window through WindowHandleProvider, optionally shows
 * the splash screen and main window, and runs the settings upgrade and the assembly check on a
 * pool thread. OnExit releases the provider, the hot key and the host.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using BrailleTerminal.Properties;
using App.Views;
using Zaltaria.NLogger;
using LicensingLib.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace App.Views;

public sealed partial class TerminalApplication : CommonLib.Views.BaseApplication
{
    private WindowHandleProvider windowHandleProvider;
    private CommonLib.Helpers.HotKeyHandler hotKeyHandler;
    private CancellationTokenSource cancellationTokenSource;
    /// <summary>
    /// In milliseconds, as passed to Task.Delay: 15000 waits at most 15 seconds for the other
    /// copy's window to open.
    /// </summary>
    private readonly int windowOpenedTimeout = 15000;

    public TerminalApplication()
    {
        NLogger.UDP_PORT = StringTable.qw(-1893624838);
        NLogger.APP_NAME = StringTable.qw(-1893624881);

        // Blocks the constructor until the check, including any wait for the other copy's window,
        // ends; on true the host is never built and the process exits.
        if (IsAlreadyRunningAsync().GetAwaiter().GetResult())
        {
            NLogger.Info(StringTable.qw(-1893624871));
            AppInstanceManager.ExitProcess();
        }
        else
        {
            // Configure and build the host
            host = Host.CreateDefaultBuilder().ConfigureServices((context, services) => {
                ServiceRegistration.ConfigureServices(services);
            }).Build();
        }
    }

    #region IHOST
    private static IHost host;

    public static IHost GetHost()
    {
        return host;
    }

    private static void SetHost(IHost value)
    {
        host = value;
    }
    #endregion

    protected override async void OnStartup(StartupEventArgs e)
    {
        NLogger.Info(StringTable.qw(-1893625724));

        cancellationTokenSource = new();
        await GetHost().StartAsync(cancellationTokenSource.Token);
        // The provider comes from the started host, and the handle it returns is what the hot key
        // handler below registers against.
        windowHandleProvider = GetHost().Services.GetRequiredService<WindowHandleProvider>();
        var windowHandle = windowHandleProvider.CreateHandleOrShowWindow();

        // Exact, case-sensitive match on any argument: "/StartMinimized" skips the splash screen
        // and window, while "/startminimized" still shows both.
        var show = !e.Args.Any(a => a == "/StartMinimized");
        if (show)
        {
            NLogger.Info(StringTable.qw(-1893624962));
            ShowSplashScreen();
        }
        else
        {
            NLogger.Info(StringTable.qw(-1893625002));
        }

        // Settings upgrade and the assembly check may still be running when the main window
        // appears. The work is awaited at the end, so anything it throws is rethrown on the UI thread.
        Task initialization = Task.Run(InitializeInBackground);
        hotKeyHandler = new CommonLib.Helpers.HotKeyHandler(windowHandle, 7, 72, null);
        hotKeyHandler.OnHotKeyPressed += HotKeyPressed;

        // When started minimized, the window appears later through the hot key or through a show
        // request from another copy.
        if (show)
        {
            NLogger.Info(StringTable.qw(-1893625085));
            ShowMainWindow();
        }

        base.OnStartup(e);

        // From here on, each show request signalled by a second copy runs ShowMainWindow on the
        // dispatcher.
        AppInstanceManager.RegisterShowRequestHandler(ShowMainWindow);

        await initialization;
    }

    protected override void OnExit(ExitEventArgs e)
    {
        base.OnExit(e);

        windowHandleProvider?.Dispose();

        if (hotKeyHandler is not null)
        {
            hotKeyHandler.OnHotKeyPressed -= HotKeyPressed;
            hotKeyHandler.Unregister();
        }

        GetHost()?.Dispose();
    }

    private void HotKeyPressed()
    {
        NLogger.Info(StringTable.qw(-1893625245));
        CommonLib.Helpers.DispatcherHelper.Dispatcher.Invoke(ActivateMainWindow);
    }

    private void ShowMainWindow()
    {
        windowHandleProvider?.CreateHandleOrShowWindow();
    }

    private async Task<bool> IsAlreadyRunningAsync()
    {
        var state = AppInstanceManager.GetLaunchState(out Process process);
        NLogger.Debug($"{StringTable.qw(-1893625557)}{state}");

        switch (state)
        {
            case AppInstanceManager.LaunchState.NotRunning:
                NLogger.Debug(StringTable.qw(-1893625432));
                return false;

            // The window-opened handler is registered before the other copy is signalled, so a
            // window that opens right after the signal is still caught.
            case AppInstanceManager.LaunchState.RunningInBackground:
                // Make BrailleTerminal visible and activated
                NLogger.Debug(StringTable.qw(-1893625732));

                // Set up an automation event handler
                TaskCompletionSource tcsWindowOpened = new();
                // Listens on the desktop root's direct children, so any top-level window that
                // opens completes the task; TrySetResult ignores repeats.
                System.Windows.Automation.Automation.AddAutomationEventHandler(
                    System.Windows.Automation.WindowPattern.WindowOpenedEvent,
                    System.Windows.Automation.AutomationElement.RootElement,
                    System.Windows.Automation.TreeScope.Children,
                    (s, e) => tcsWindowOpened.TrySetResult());

                // Bring to foreground
                if (!AppInstanceManager.RequestShowWindow(process))
                {
                    var lastCode = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                    NLogger.Error($"{StringTable.qw(-1893625838)}{lastCode}");
                    break;
                }

                // Wait for MainWindow opened/activated or for a timeout
                await Task.WhenAny(tcsWindowOpened.Task, Task.Delay(windowOpenedTimeout));

                break;

            case AppInstanceManager.LaunchState.MainWindowOpened:
                // Bring MainWindow to front
                NLogger.Debug(StringTable.qw(-1893625654));
                AppInstanceManager.BringToFront(process);

                break;
        }

        // True for both running states, including a failed show request, so the constructor exits
        // in every case except NotRunning.
        return true;
    }

    private static void VerifyAssemblies()
    {
        bool isValid = false;
        string directory = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);
        if (!string.IsNullOrEmpty(directory))
        {
            string assemblyPath = Path.Combine(directory, StringTable.qw(-1893625253));
            isValid = GetHost().Services.GetRequiredService<ICryptographyService>().AssemblyCheck(new string[] { assemblyPath });
        }

        if (!isValid)
        {
            // On a failed check, a public parameterless Application method named by a reversed
            // table string is invoked on the current application through the dispatcher; if no
            // such method exists, nothing is called.
            MethodInfo method = typeof(Application).GetMethod(new string(StringTable.qw(-1893625311).Reverse().ToArray()), Type.EmptyTypes);
            CommonLib.Helpers.DispatcherHelper.Dispatcher.Invoke(() => method?.Invoke(Current, null));
        }
    }

    private static void ShowSplashScreen()
    {
        NLogger.Debug(StringTable.qw(-1893625294));
        // The splash screen closes itself automatically and stays topmost.
        new SplashScreen(StringTable.qw(-1893625323)).Show(true, true);
    }

    private void InitializeInBackground()
    {
        if (AppInstanceManager.IsOwnedByAnotherInstance())
        {
            AppInstanceManager.ExitProcess();
            return;
        }

        AttachHandlers();
        Settings settings = Settings.GetDefault();
        // IsUpdate defaults to true, so the first start runs one Upgrade that carries values over
        // from an earlier settings version. The flag is then saved as false, so later starts skip
        // this step.
        if (settings.IsUpdate)
        {
            settings.Upgrade();
            settings.IsUpdate = false;
            settings.Save();
        }

        VerifyAssemblies();
    }

    private void ActivateMainWindow()
    {
        ShowMainWindow();
        (Current?.MainWindow?.DataContext as MainViewModel)?.MainWindowActivated();
    }
}
