/*
 * Starts the WPF application. The constructor builds the main window and the dependency-injection
 * host. OnStartup resolves MainWindowViewModel as the window's data context and runs Initialize in
 * the background. Settings.Default is written to a backup file in the local settings folder on
 * each exit. On the first start after an update that backup is read back, and then an assembly
 * check runs.
 */
using CommonLib.Helpers;
using CommonLib.Services;
using CommonLib.Services.Interfaces;
using CommonLib.Views;
using FileManagerLib.Properties;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using LicensingLib;
using LicensingLib.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using KeyFiles.Views;
using KeyFiles.ViewModels;
using CommonLib.Models;
using CommonLib.ViewModels;

namespace KeyFiles
{
    public sealed partial class App : BaseApplication
    {
        /// <summary>
        /// Created in the constructor before the host exists; its data context is only set in
        /// OnStartup, which triggers the window's one-time view model initialization.
        /// </summary>
        private readonly MainWindow _mainWindow;

        public App()
        {
            NLogger.APP_NAME = "";
            NLogger.UDP_PORT = "";
            _mainWindow = new MainWindow();
            // Services come from ServiceRegistration; AppHost must be built before OnStartup,
            // OnExit or Initialize resolve anything from it.
            AppHost = Host.CreateDefaultBuilder()
                .ConfigureServices((context, services) => ServiceRegistration.ConfigureServices(services))
                .Build();
        }

        public static IHost AppHost { get; private set; }

        protected override async void OnStartup(StartupEventArgs e)
        {
            // Initialize runs on a thread-pool task that is not awaited, so it proceeds alongside
            // showing the window; UI work it does goes through the dispatcher.
            Task.Run(Initialize);
            _mainWindow.DataContext = AppHost.Services.GetRequiredService<MainWindowViewModel>();
            _mainWindow.Show();
            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The backup is written after base.OnExit on every exit, so Initialize can restore
            // these values after an update.
            base.OnExit(e);
            Settings settings = Settings.Default;
            string backupPath = GetSettingsBackupPath();
            WritePropertiesSettingsBackup(settings, backupPath);
        }

        /// <summary>
        /// Used by both OnExit and Initialize so the backup is written and read at the same path
        /// inside the LocalFolderType.Settings folder.
        /// </summary>
        private static string GetSettingsBackupPath()
        {
            return Path.Combine(
                AppHost.Services.GetRequiredService<ILocalDataService>().GetFolderPath(LocalFolderType.Settings),
                "");
        }

        private static void VerifyAssemblies()
        {
            bool isValid = false;
            // If the entry assembly or its directory is unavailable, isValid stays false and the
            // failure branch below runs.
            string directory = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);
            if (!string.IsNullOrEmpty(directory))
            {
                string assemblyPath = Path.Combine(directory, "");
                isValid = AppHost.Services.GetRequiredService<ICryptographyService>().AssemblyCheck(new[] { assemblyPath });
            }

            if (!isValid)
            {
                // On failure, a public parameterless Application method is looked up by the
                // reversed characters of the string and invoked through DispatcherHelper, because
                // this code runs on the background task; a null lookup result is skipped by the ?.
                // call.
                MethodInfo method = typeof(Application).GetMethod(new string("".Reverse().ToArray()), Array.Empty<Type>());
                DispatcherHelper.Dispatcher.Invoke(() => method?.Invoke(Application.Current, Array.Empty<object>()));
            }
        }

        private void Initialize()
        {
            NLogger.Info("");
            AttachHandlers();
            Settings settings = Settings.Default;
            if (settings.IsUpdate)
            {
                NLogger.Debug("");
                // The flag is cleared before Save so it is stored together with the restored
                // values and the backup is applied once, not on every launch.
                settings.IsUpdate = false;
                string backupPath = GetSettingsBackupPath();
                ApplyPropertiesSettingsBackup(settings, backupPath);
                settings.Save();
            }

            // Runs after the settings step has finished.
            VerifyAssemblies();
        }
    }
}
