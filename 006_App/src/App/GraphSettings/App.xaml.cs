using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Timers;
using System.Windows;
using Zaltaria.NLogger;
using CommonLib.Models;
using KeyMath;
using KeyMath.Properties;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using CommonLib.Services.Interfaces;
using CommonLib.Styles;
using LicensingLib.Services.Interfaces;
using CommonLib;
using CommonLib.Helpers;
using CommonLib.Views;

namespace App.GraphSettings
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public sealed partial class MainApplication : BaseApplication, IDisposable
    {
        private static IHost? AppHost;
        private System.Timers.Timer? _timer;
        private MainWindow2? _mainView;

        public MainApplication()
        {
            // Set the App name and UDP port number for NLogger's static properties.
            // This only has to be done once, but this is a convenient place to do it.
            NLogger.APP_NAME = Constants.LOGGER_NAME;
            NLogger.UDP_PORT = Constants.LOGGER_UDP_PORT;
            _mainView = new MainWindow2();

            // Create the builder and register services and window view models
            Host = Microsoft.Extensions.Hosting.Host
                .CreateDefaultBuilder()
                .ConfigureServices((_, services) => ApplicationBootstrapper.AddAppServices(services))
                .Build();

            _timer = new System.Timers.Timer(2000);
            _timer.Elapsed += OnTimerElapsed;
        }

        /// <summary>
        /// Gets the <see cref="IHost"/> instance in use.
        /// </summary>
        public static IHost? Host
        {
            get => AppHost;

            private set => AppHost = value;
        }

        /// <summary>
        /// Handles logic at application start-up.
        /// </summary>
        /// <param name="e">Arguments passed to the application way it is started.</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            string file = (e.Args.Length > 0 ? e.Args[0] : string.Empty);

            IGraphPanel launchService = Host!.Services.GetRequiredService<IGraphPanel>();

            // Only one copy keeps running. A second copy forwards a matching file to the running
            // one, then ends itself, so nothing below runs for it.
            if (WindowActivator.ActivateOtherInstance())
            {
                // With no arguments, file is empty, so its extension never matches and nothing is
                // forwarded. The comparison is ordinal and case-sensitive.
                if (Path.GetExtension(file).Equals(Constants.FILE_EXTENSION))
                {
                    NLogger.Debug("Local file path was passed to the KeyMath app.");
                    launchService.SendFileToRunningInstance(file);
                }

                WindowActivator.KillCurrentProcess();
                return;
            }

            launchService.StartFileListener();
            NLogger.Info("First Run initializing finished");

            Settings properties = Settings.GetSharedInstance();
            if (properties.IsUpdate)
            {
                NLogger.Debug("IsUpdate, Load Properties Settings property file");
                // Clearing the flag before saving means the backup is applied only on the first
                // start after an update.
                properties.IsUpdate = false;
                string path = GetPropertiesSettingsBackupPath();
                ApplyPropertiesSettingsBackup(properties, path);
                properties.Save();
            }

            AttachHandlers();

            // This runs before the view model is resolved and the window is shown. An invalid
            // result stops the application through the dispatcher.
            CheckAssemblyLizense();

            var viewModel = Host.Services.GetRequiredService<LicensedMainViewModel>();
            _mainView!.DataContext = viewModel;

            if (Path.GetExtension(file).Equals(Constants.FILE_EXTENSION))
            {
                NLogger.Debug($"Local file path was passed to the KeyMath app. Path= {file}");
                viewModel.KeyMathMainViewModel.QueueImport(file);
            }

            // The window is shown only after any passed notebook has been loaded into the view
            // model.
            _mainView!.Show();

            base.OnStartup(e);
        }

        /// <summary>
        /// Handles logic at application shut down.
        /// </summary>
        /// <param name="e">Arguments passed to the application way it is close.</param>
        protected override void OnExit(ExitEventArgs e)
        {
            _timer?.Stop();
            _timer?.Dispose();
            // Here the backup is written after base.OnExit. OnStartup reads the same file back
            // when IsUpdate is set.
            Host!.Services.GetRequiredService<IGraphPanel>().StopFileListener();
            base.OnExit(e);

            // Perform the properties settings backup
            Settings properties = Settings.GetSharedInstance();
            string path = GetPropertiesSettingsBackupPath();
            WritePropertiesSettingsBackup(properties, path);
        }

        /// <summary>
        /// Calculates the path to the definition of properties settings backup.
        /// </summary>
        /// <returns>Calculated path.</returns>
        private static string GetPropertiesSettingsBackupPath()
        {
            // Writing and restoring use this same fixed file name in the backup folder.
            return Path.Combine(Host!.Services.GetRequiredService<ILocalDataService>().GetFolderPath(LocalFolderType.Backup), "StarMathPropertiesSettingsBackup.xml");
        }

        private static void CheckAssemblyLizense()
        {
            bool isValid = false;

            string s = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);
            if (!string.IsNullOrEmpty(s))
            {
                // The key file is looked up beside the entry assembly. If that folder cannot be
                // found, isValid stays false.
                string filePath = Path.Combine(s, ".key");
                isValid = Host!.Services.GetRequiredService<ICryptographyService>().AssemblyCheck(filePath);
            }

            if (!isValid)
            {
                Type appType = typeof(Application);
                MethodInfo miShuatdown = appType.GetMethod(string.Concat("nwodtuhS".Reverse()), []);
                DispatcherHelper.Dispatcher.Invoke(() => miShuatdown?.Invoke(Application.Current, Array.Empty<object>()));
            }
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Applies the application color theme when the timer elapses.
        /// </summary>
        /// <param name="sender">The object that raised this event.</param>
        /// <param name="e">The event args holding arguments related to the passed event.</param>
        private void OnTimerElapsed(object? sender, ElapsedEventArgs e)
        {
            // Stopping first makes each start of the timer apply the theme only once.
            _timer?.Stop();
            // Elapsed fires on a thread-pool thread, so the theme is applied on the UI dispatcher.
            Dispatcher.Invoke(ApplicationTheme.SetApplicationTheme);
        }
    }
}
