/*
 * Runs the WPF application's lifetime: construction enforces a single instance and a
 * registry-gated relaunch, then builds the dependency-injection host. Startup shows the shell
 * window resolved from that host while a background task attaches handlers, migrates settings
 * after an update, clears the old settings folder and runs an assembly check. The static host
 * field is shared by every step, so each later step depends on the constructor having built it.
 * Unhandled exceptions restart the process once it has been running for more than a minute.
 */
using Zaltaria.NLogger;
using TelteVex.Properties;
using LicensingLib.Services.Interfaces;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System.Linq;
using CommonLib.Utils;
using CommonLib.Helpers;
using System.Threading.Tasks;
using CommonLib.Views;

namespace PowerMenu
{
    public sealed partial class MainApplication : BaseApplication
    {
        private const string MODULENAME = nameof(MainApplication);
        // Where the relaunch flag is read: 1 lets a "/relaunched" start run.
        private const string REG_ZALTARIA_LOCATION = @"SOFTWARE\Zaltaria\TelteVex";
        private const string DORNEREN_RELAUNCHED_KEY = "Relaunched";

        private static IHost? _appHost;
        /// <summary>
        /// Registered as the process's explicit AppUserModelID in the constructor.
        /// </summary>
        public static readonly string AppUserModelId = "Brightline.TelteVex.TelteVex";

        /// <summary>
        /// Started in OnStartup; until then Elapsed stays zero, so unhandled exceptions before
        /// startup never trigger a restart.
        /// </summary>
        private readonly Stopwatch _stopwatch = new();

        public static bool IsLaunchAllowed = false; // Indicates if the app relaunched itself.

        public MainApplication()
        {
            NLogger.APP_NAME = "TelteVex";
            NLogger.UDP_PORT = "5053";

            WindowsApi.SetCurrentProcessExplicitAppUserModelID(AppUserModelId);

            // Indicate that the app relaunched itself.
            if (Environment.GetCommandLineArgs().Contains("/relaunched"))
            {
                // A "/relaunched" start goes ahead only when the registry value is exactly "1"; a
                // missing value or any other value kills the process.
                if (RegistryKeyUtil.GetCurrentUserRegistryValue(REG_ZALTARIA_LOCATION, DORNEREN_RELAUNCHED_KEY) != "1")
                {
                    Zaltaria.NLogger.NLogger.Info("Kill and future relaunch", MODULENAME);
                    ProcessHelper.KillCurrentProcess();
                }
                else
                {
                    Zaltaria.NLogger.NLogger.Info("Relaunched", MODULENAME);
                    // This is the only place the flag is set to true.
                    IsLaunchAllowed = true;
                }
            }
            else if (ProcessHelper.IsAlreadyRunning())
            {
                Zaltaria.NLogger.NLogger.Info("Another instance of the process is already running, shutting down", MODULENAME);
                ProcessHelper.KillCurrentProcess();
                // The process is being killed, so host construction below is skipped.
                return;
            }

            _appHost = Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder()
                .ConfigureServices((context, services) =>
                {
                    AppServiceRegistration.AddAppServices(services);
                })
                .Build();
        }

        /// <summary>
        /// Read-only from outside; only the constructor assigns the host.
        /// </summary>
        public static IHost? Host
        {
            get => _appHost;
            private set => _appHost = value;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            NLogger.Info("Dorneren application started - Version " + StatusResources.LocalizedText14(), MODULENAME);
            _stopwatch.Start();

            // Runs alongside the UI thread, so the window can appear before the background steps
            // finish.
            _ = Task.Run(BackgroundInitialization);

            _appHost.Services.GetRequiredService<ShellWindow>().Show();
            base.OnStartup(e);
        }

        private void BackgroundInitialization()
        {
            AttachHandlers();

            Settings settings = Settings.GetDefault();
            // Migrates values from the previous install, clears the flag so it runs only once, and
            // saves before refreshing the item store.
            if (settings.IsUpdate)
            {
                settings.Upgrade();
                settings.IsUpdate = false;
                settings.Save();
                _appHost.Services.GetRequiredService<IRepositoryItemStore>().Refresh();
            }

            ClearPreviousSettings();

            ProcessHelper.EnsureSingleInstanceOnStartup();

            VerifyAssemblyIntegrity();
        }

        /// <summary>
        /// Checks a library in the entry assembly's folder. If no folder can be resolved or the
        /// check returns false, a parameterless Application method found by reflection is invoked
        /// for the current application on the dispatcher thread.
        /// </summary>
        private static void VerifyAssemblyIntegrity()
        {
            bool oneTimeTaskStatus = false;

            // Get the directory where the application entry point is located
            string? appDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);

            if (!string.IsNullOrEmpty(appDirectory))
            {
                // Combine the application directory with the file name to get the full path
                string fullPath = Path.Combine(appDirectory, "NAFCore.dll");

                // Call the method with the full path
                oneTimeTaskStatus = _appHost.Services.GetRequiredService<ICryptographyService>().AssemblyCheck(fullPath);
            }

            if (oneTimeTaskStatus == false)
            {
                MethodInfo? method = typeof(System.Windows.Application).GetMethod(new string("REVERSED_METHOD_NAME".Reverse().ToArray()), Type.EmptyTypes);
                // Marshalled through the dispatcher because this runs on a background thread.
                DispatcherHelper.Dispatcher.Invoke(() => method?.Invoke(System.Windows.Application.Current, Array.Empty<object>()));
            }
        }

        protected override void ManageUnhandledException()
        {
            // For example, an exception 30 seconds after startup is ignored, while one at 90
            // seconds relaunches the application.
            if (_stopwatch.Elapsed > TimeSpan.FromMinutes(1))
            {
                HandleMaxAutoRestarts();
            }
        }

        private void HandleMaxAutoRestarts()
        {
            var executablePath = Process.GetCurrentProcess().MainModule?.FileName;
            var currentProcessId = Process.GetCurrentProcess().Id;

            // Without a resolvable executable path, no restart is attempted.
            if (!string.IsNullOrEmpty(executablePath))
            {
                RelaunchHelper.RestartMSIApplication(executablePath, currentProcessId);
            }
        }

        /// <summary>
        /// Deletes all application settings files from the Local App Data directory.
        /// </summary>
        private static void ClearPreviousSettings()
        {
            // A subfolder of the user's Local App Data folder.
            string appFolderName = "Brightline\\TelteVex_Url_9mmmg3ft2ixlnkw4pp1bixlevfjvjvxv\\"; // {SolutionName}_{Url_{RandomChars}

            // Define the base directory where settings are stored
            string settingsDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), appFolderName);

            if (!Directory.Exists(settingsDirectory))
            {
                return;
            }

            string settingsFilepath = GetUserConfigPath(settingsDirectory);

            // Any user config found there is loaded into the default settings before the folder is
            // deleted.
            if (!string.IsNullOrEmpty(settingsFilepath))
            {
                LoadUserConfig(settingsFilepath, Settings.GetDefault());
            }

            try
            {
                // Delete the entire folder.
                Directory.Delete(settingsDirectory, true);
            }
            catch (Exception ex)
            {
                // A failed delete is only logged, so startup goes on with the folder still in
                // place.
                Zaltaria.NLogger.NLogger.Error("Failed to delete application settings folder.", ex, MODULENAME);
            }
        }
    }
}
