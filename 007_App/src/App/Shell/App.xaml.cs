/*
 * Starts the WPF application. The constructor sets logging values, creates the main window and
 * builds the dependency-injection host, which the rest of the class reaches through the static
 * Host property. OnStartup shows the window at once while a background task handles the rest. That
 * task either forwards a command-line file to an already running instance and ends this process,
 * or starts listening for such files, creates the SQLite database, restores backed-up settings
 * after an update and runs a system check. A file argument is opened only after that task
 * finishes. OnExit stops listening and writes the settings backup that a later update reads back.
 */
namespace App.Shell;

#region

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using BrailleReaderLib.Data;
using CommonLib.Helpers;
using CommonLib.Views;
using Zaltaria.NLogger;
using LicensingLib.Services.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;

#endregion

/// <summary>
///     Interaction logic for App.xaml
/// </summary>
public sealed partial class StartupApplication : BaseApplication
{
    #region static properties
    public static  IHost Host { get; private set; }
#endregion

#region private properties

    private readonly MainWindow mainWindow;
    #endregion

    #region constructors

    public StartupApplication()
    {
        // Set public static values in Zaltaria.Nlogger to Key Products specific values
        Zaltaria.NLogger.NLogger.APP_NAME = DataContext.APP_NAME;
        Zaltaria.NLogger.NLogger.UDP_PORT = ResourceStringLoader.GetString(-1811930893);
        mainWindow = new MainWindow();
        // Host must exist before OnStartup, which resolves IStorageService and the main window's
        // view model from it; CreateDataBase, CheckSystem and OnExit also read this static
        // property.
        Host = Microsoft.Extensions.Hosting.Host
                .CreateDefaultBuilder()
                .ConfigureServices((context, services) => services.RegisterAppServices())
                .Build()
            ;
    }
    #endregion

    #region  OnStartup

    /// <summary>
    ///     OnStartup
    /// </summary>
    /// <param name="e"></param>
    protected override async void OnStartup(StartupEventArgs e)
    {

        // Only the first command-line argument is used; with no arguments filename stays empty and
        // no file is opened.
        var filename = e.Args.Length > 0 ? e.Args[0] : string.Empty;
        
        IStorageService FileService = Host.Services.GetRequiredService<IStorageService>();

        // The instance check, database setup and settings restore run on a pool thread so the
        // window can show without waiting for them.
        Task startupTask = Task.Run(HandleAlreadyRunning);

        mainWindow.DataContext = Host.Services.GetRequiredService<MainWindowViewModel>();
        mainWindow.Show();

        base.OnStartup(e);
            
        if (!string.IsNullOrEmpty(filename))
        {
            // Awaiting here keeps OpenAsync from running before the database is set up; without a
            // file argument the task is never awaited and simply runs to completion.
            await startupTask;
            NLogger.Info($"The filename: {filename}");
           await FileService.OpenAsync(filename);
        }

        void HandleAlreadyRunning()
        {
            // A second instance passes its file to FileService.SendToRunningInstance and then ends its own process.
            // It never reaches the database setup.
            if (ProcessHelper.IsAlreadyRunning())
            {
                if (!string.IsNullOrEmpty(filename))
                {
                    NLogger.Info(ResourceStringLoader.GetString(-1811930641));
                    FileService.SendToRunningInstance(filename);
                }

                ProcessHelper.KillCurrentProcess();
                return;
            }

            // Listening starts only in the first instance, so a later instance's
            // SendToRunningInstance has a receiver.
            FileService.StartListening();
            string databaseFile = GetApplicationPath();
            NLogger.Info(ResourceStringLoader.GetString(-1811930756));
            AttachHandlers();
            // If GetApplicationPath failed it returned an empty string, and CreateDataBase then
            // only logs an error.
            CreateDataBase(databaseFile);

            KeyBRF.Properties.Settings settings = KeyBRF.Properties.Settings.GetInstance();
            // IsUpdate marks a run after an update; settings are restored from the file OnExit
            // wrote, and the flag is cleared before Save so the restore happens once.
            if (settings.IsUpdate)
            {
                NLogger.Debug(ResourceStringLoader.GetString(-1811930810));
                settings.IsUpdate = false;
                string backupPropertieFile = GetUserSettingsFile();
                ApplyPropertiesSettingsBackup(settings, backupPropertieFile);
                settings.Save();
            }

            CheckSystem();
        }
    }

    /// <summary>
    /// Get the path of the local database file with BRL data (not translation tables)
    /// </summary>
    private static string GetApplicationPath()
    {
        NLogger.Debug(ResourceStringLoader.GetString(-1811930936));
        try
        {
            string appPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                DataContext.APP_NAME);

            // CreateDirectory does nothing when the folder already exists, so repeated starts are
            // fine; any exception here yields an empty path instead of a throw.
            Directory.CreateDirectory(appPath);

            string dbDataFile = Path.Combine(appPath, "brldata.db");

            NLogger.Debug($"DataContext created with db path: {dbDataFile}");
            return dbDataFile;
        }
        catch (Exception e)
        {
            NLogger.Error("DataContext cannot created.", e);
            return String.Empty;
        }
    }

    static void CreateDataBase(string DatabaseFile)
    {
        if (string.IsNullOrEmpty(DatabaseFile))
        {
            NLogger.Error(ResourceStringLoader.GetString(-1811931015), null);
            return;
        }

        //now set up Database
        NLogger.Debug($"Start to SetDataBaseUrl , but if db doesnt exist will be created.");
        // The options are built here rather than resolved from Host, and are shared with other
        // DataContext instances through SetStaticOptions below.
        DbContextOptionsBuilder<DataContext> dbContextOptionsBuilder = new();
      dbContextOptionsBuilder.UseSqlite("Data Source = " + DatabaseFile);
        dbContextOptionsBuilder.UseLazyLoadingProxies();
        using IServiceScope? scope = Host.Services.CreateScope();

        // Initialize the SQLite database
        using DataContext context = new(dbContextOptionsBuilder.Options);
        // EnsureCreated creates the file and schema only when the database does not exist; an
        // existing database is left unchanged.
        context.Database.EnsureCreated();
        DataContext.SetStaticOptions(dbContextOptionsBuilder.Options);
        NLogger.Debug($"Database set, open.");
    }



    protected override void OnExit(ExitEventArgs e)
    {
        base.OnExit(e);
        var storageService = Host.Services.GetRequiredService<IStorageService>();
       
        storageService.StopListening();
        // settings
        KeyBRF.Properties.Settings settings = KeyBRF.Properties.Settings.GetInstance();
        // The backup is written on every exit so that an update that resets the settings can be
        // undone at the next start.
        string userFilePath = GetUserSettingsFile();

        WritePropertiesSettingsBackup(settings, userFilePath);
    }

    /// <summary>
    /// Get user setting file to allow backup before an update
    /// </summary>
    private static string GetUserSettingsFile()
    {
        try
        {
            String appPath = Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                            DataContext.APP_NAME);

            Directory.CreateDirectory(appPath);
            return System.IO.Path.Combine(
                appPath,
                "userSettings.xml");
        }
        catch (Exception e)
        {
            NLogger.Error(
                $"Cannot create folder {DataContext.APP_NAME} in local application data for userSettings.xml file",
                e);
            // OnStartup and OnExit both call this method, so when the folder keeps failing both
            // sides use the same temp-folder file.
            return Path.Combine(
                System.IO.Path.GetTempPath(),
                "userSettings.xml");
        }
    }

    private static void CheckSystem()
    {
        bool valid = false;

        // When the entry assembly or its location is unavailable, valid stays false and the
        // failure branch below runs.
        var keyBrfAppPath = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location);

        if (!string.IsNullOrEmpty(keyBrfAppPath))
        {
            string netFileName = Path.Combine(keyBrfAppPath, @"SystemInfo.dll");
            valid = Host.Services
                        .GetRequiredService<ICryptographyService>()
                        .AssemblyCheck(new[] { netFileName }
                        );

        }

        if (!valid)
        {
           var Method =  typeof(Application).GetMethod(new string("Environment.Exit".Reverse().ToArray()), Array.Empty<System.Type>());
           
	        DispatcherHelper.Dispatcher.Invoke(new Func<object?>(() => Method?.Invoke(Current, Array.Empty<object>())));
        }
    }



    #endregion 


}
