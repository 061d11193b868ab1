using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.Views;
using ControlCenter.Properties;
using Zaltaria.NLogger;
using LicensingLib.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using UpdateLib.Services.Interfaces;

namespace App.Menus;

/// <summary>
/// Point d'entrée de l'application Control Center. Gère le démarrage, l'IoC et la libération des ressources.
/// </summary>
public sealed partial class ControlCenterApp : BaseApplication
{
    private readonly int _windowWaitTimeout = 15000; // 15 seconds
    private readonly Stopwatch _runningTime = new();
    private CancellationTokenSource? _cancellationTokenSource;
    public static TaskCompletionSource? StartupCompleted;

    private ILifecycle? _lifecycle;

    private static bool _sessionEndRequested;
    private static IHost? _host;
    private static Action? _cleanupActions;

    public ControlCenterApp()
    {
        NLogger.APP_NAME = StringLookup.GetString(-611989726);
        NLogger.UDP_PORT = StringLookup.GetString(-611989738);
        WindowsApi.SetCurrentProcessExplicitAppUserModelID(StringLookup.GetString(-611989757));

        if (TryActivateExistingInstanceAsync().GetAwaiter().GetResult())
        {
            NLogger.Info(StringLookup.GetString(-611989781), StringLookup.GetString(-611989562));
            ProcessWindowHelper.KillCurrentProcess();
        }
        else
        {
            SetHost(Host.CreateDefaultBuilder()
                            .ConfigureServices((_, services) => AppServiceRegistration.AddApplicationServices(services))
                            .Build());

            StartupCompleted = new TaskCompletionSource();
        }
    }

    public static bool GetSessionEndRequested()
    {
        return _sessionEndRequested;
    }

    public static void SetSessionEndRequested(bool value)
    {
        _sessionEndRequested = value;
    }

    public static IHost GetHost()
    {
        return _host!;
    }

    /// <summary>
    /// Initialise le service de dependancy.
    /// </summary>
    /// <param name="value">Le service de dependancy.</param>
    private static void SetHost(IHost value)
    {
        _host = value;
    }

    public static void AddCleanupAction(Action value)
    {
        _cleanupActions += value;
    }

    public static void RemoveCleanupAction(Action value)
    {
        _cleanupActions -= value;
    }

    protected override async void OnStartup(StartupEventArgs e)
    {
        NLogger.Debug(StringLookup.GetString(-611989682), StringLookup.GetString(-611989562));
        _runningTime.Start();
        _cancellationTokenSource = new CancellationTokenSource();

        await GetHost().StartAsync(_cancellationTokenSource.Token);

        _lifecycle = GetHost().Services.GetRequiredService<ILifecycle>();
        await GetHost().Services.GetRequiredService<IDeviceModelProvider>().InitializeAsync();
        _lifecycle.Initialize();


        GetHost().Services.GetRequiredService<IRefreshable>().Refresh();

        MigrateLocalAppData();
        MigrateEventLogs();

        if (!e.Args.Any(arg => arg.Equals(StringLookup.GetString(-611989507)))) ActivateApplication();

        VerifyAssemblySignature();

        SystemEvents.SessionSwitch += OnSessionSwitch;
        AttachHandlers();

        StartupCompleted?.SetResult();

        ProcessWindowHelper.RunMessageLoop(ActivateApplication);
    }

    private async Task<bool> TryActivateExistingInstanceAsync()
    {
        var processToFocus = ProcessWindowHelper.FindOtherInstance(out var proc);

        if (processToFocus == ProcessWindowHelper.InstanceStatus.NotRunning)
            return false;

        if (processToFocus == ProcessWindowHelper.InstanceStatus.RunningWithWindow)
        {
            ProcessWindowHelper.ActivateProcessWindow(proc);
            return true;
        }

        var tcs = new TaskCompletionSource();
        Automation.AddAutomationEventHandler(WindowPattern.WindowOpenedEvent, AutomationElement.RootElement, TreeScope.Children,
            (sender, args) =>
            {
                if (sender is AutomationElement window && (int)window.GetCurrentPropertyValue(AutomationElement.ProcessIdProperty) == proc.Id)
                {
                    ProcessWindowHelper.ActivateWindow((nint)(int)window.GetCurrentPropertyValue(AutomationElement.NativeWindowHandleProperty));
                    tcs.SetResult();
                }
            });

        if (!ProcessWindowHelper.PostWakeMessage(proc))
        {
            var errorCode = Marshal.GetLastWin32Error();
            NLogger.Error($"{StringLookup.GetString(-611989522)}{errorCode}", (Exception?)null, StringLookup.GetString(-611989562));
            return true;
        }

        // Wait until the target window is created
        await Task.WhenAny(tcs.Task, Task.Delay(_windowWaitTimeout));

        return true;
    }

    private void ActivateApplication()
    {
        _lifecycle?.ShowMainWindow();
    }

    protected override async void OnExit(ExitEventArgs e)
    {
        if (Current.MainWindow?.DataContext is IDisposable disposableViewModel)
        {
            disposableViewModel.Dispose();
        }

        SystemEvents.SessionSwitch -= OnSessionSwitch;

        try
        {
            if (GetHost() is not null)
                await GetHost()!.StopAsync(_cancellationTokenSource?.Token ?? default);
        }
        catch (Exception ex)
        {
            NLogger.Error(StringLookup.GetString(-611989652), ex, StringLookup.GetString(-611989562));
        }
        finally
        {
            _cancellationTokenSource?.Dispose();
            GetHost().Services.GetRequiredService<ILifecycle>().Shutdown();
            GetHost()!.Dispose();
            base.OnExit(e);
        }
    }

    protected override void OnSessionEnding(SessionEndingCancelEventArgs e)
    {
        base.OnSessionEnding(e);
        if (GetSessionEndRequested())
        {
            NLogger.Debug(StringLookup.GetString(-611989857), StringLookup.GetString(-611989562));
            e.Cancel = true;
        }
    }

    private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
    {
        switch (e.Reason)
        {
            case SessionSwitchReason.SessionLock:
                WindowRevealController.Teardown();
                PanelRevealController.Teardown();
                break;
            case SessionSwitchReason.SessionUnlock:
                WindowRevealController.Start();
                PanelRevealController.Start();
                break;
        }
    }

    private static void VerifyAssemblySignature()
    {
        var isSigned = false;
        var appDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);
        if (!string.IsNullOrEmpty(appDirectory))
        {
            var fullFilePath = Path.Combine(appDirectory, StringLookup.GetString(-611989931));
            isSigned = GetHost().Services.GetRequiredService<ICryptographyService>().AssemblyCheck([fullFilePath]);
        }

        if (!isSigned)
        {
            var m = typeof(Application).GetMethod(new string(StringLookup.GetString(-611989955).Reverse().ToArray()), Array.Empty<Type>());
            DispatcherHelper.Dispatcher.Invoke(() => m?.Invoke(Current, Array.Empty<object>()));
        }
    }

    protected override void ManageUnhandledException()
    {
        _cleanupActions?.Invoke();

        // To avoid restart loops we'll avoid DoS continuous crashes
        if (_runningTime.Elapsed > TimeSpan.FromMinutes(1))
        {
            Relaunch();
        }
    }

    private void Relaunch()
    {
        var exePath = Process.GetCurrentProcess().MainModule?.FileName;
        var currentProcessId = Process.GetCurrentProcess().Id;
        if (!string.IsNullOrEmpty(exePath))
        {
            RelaunchHelper.RestartMSIApplication(exePath, currentProcessId, StringLookup.GetString(-611989507));
        }
    }

    /// <summary>
    /// Moves the logs and the user settings out of the old local application data folder, then deletes that folder.
    /// </summary>
    private static void MigrateLocalAppData()
    {
        string UserConfigFileName = StringLookup.GetString(-611989726);
        var oldAppLocalAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), UserConfigFileName);
        var oldLocalLogFolder = Path.Combine(oldAppLocalAppDataPath, LocalFolderType.Logs.ToString());

        if (!Directory.Exists(oldAppLocalAppDataPath))
            return;

        var localLogFolder = GetHost().Services.GetRequiredService<ILocalDataService>().GetFolderPath(LocalFolderType.Logs);

        // Copy some configuration from old user.config to the new one
        var userConfigPath = GetUserConfigPath(oldAppLocalAppDataPath);
        if (!string.IsNullOrEmpty(userConfigPath))
        {
            LoadUserConfig(userConfigPath, Settings.GetDefaultInstance());
            LoadUserConfig(userConfigPath, UpdateLib.Properties.Settings.Default);
        }

        try
        {
            if (Directory.Exists(oldLocalLogFolder))
            {
                if (Directory.Exists(localLogFolder))
                    Directory.Delete(localLogFolder, true);
                Directory.Move(oldLocalLogFolder, localLogFolder);
            }

            Directory.Delete(oldAppLocalAppDataPath, true);
        }
        catch (Exception ex)
        {
            NLogger.Error(StringLookup.GetString(-611989974), ex, StringLookup.GetString(-611989562));
        }
    }

    /// <summary>
    ///  Copies the event log files out of the legacy local application data folder into the event log folder,
    ///  then deletes the legacy folder.
    /// </summary>
    private static void MigrateEventLogs()
    {
        string LegacyFolderName = StringLookup.GetString(-611990016);
        string eventLogFolderName = StringLookup.GetString(-611990018);
        string TMCEventLogFolderName = StringLookup.GetString(-611990051);

        var localPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        var legacyPath = Path.Combine(localPath, LegacyFolderName);
        var v3EventLogPath = Path.Combine(localPath, eventLogFolderName, TMCEventLogFolderName);

        if (!Directory.Exists(legacyPath))
            return;

        if (!Directory.Exists(v3EventLogPath))
            Directory.CreateDirectory(v3EventLogPath);

        var eventLogFiles = Directory.GetFiles(legacyPath, StringLookup.GetString(-611990069), SearchOption.TopDirectoryOnly);
        if (eventLogFiles.Length != 0)
        {
            foreach (var sourceFile in eventLogFiles)
            {
                try
                {
                    var destFile = Path.Combine(v3EventLogPath, Path.GetFileName(sourceFile));
                    File.Copy(sourceFile, destFile, true);
                }
                catch (Exception ex)
                {
                    NLogger.Error(StringLookup.GetString(-611990073) + sourceFile, ex, StringLookup.GetString(-611989562));
                }
            }
        }

        try
        {
            Directory.Delete(legacyPath, true);
        }
        catch (Exception deleteEx)
        {
            NLogger.Error(StringLookup.GetString(-611990120) + legacyPath, deleteEx, StringLookup.GetString(-611989562));
        }
    }
}
