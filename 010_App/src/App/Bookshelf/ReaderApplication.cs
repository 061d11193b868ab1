/*
 * Entry point and application object. The constructor sets global logger and SDK identity values,
 * creates the shell window, and builds a generic host whose services are reached through the
 * static Host property. On startup the shell window is shown while a background task checks for
 * another instance, attaches handlers, creates both SQLite databases, restores settings after an
 * update and checks the license. On exit the bookshelf service and view-model context are disposed
 * and a settings backup is written; the next start after an update reads that backup back.
 */
using BrailleReaderLib.Data;

using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Views;

using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using Zaltaria.NLogger;

using LicensingLib.Services.Interfaces;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Proxies;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

using System.Windows;

namespace App.Bookshelf;

public sealed partial class
ReaderApplication : BaseApplication
{
    /// <summary>
    /// The host is static so the static helpers below, which run on a background thread, can
    /// resolve services without an instance. It is built in the constructor and must exist before
    /// OnStartup or any helper runs.
    /// </summary>
    private static IHost host;

    public static IHost Host
    {
        get => host;

        private set
        {
            host = value;
        }
    }

    private readonly ShellWindow shellWindow;

    public
ReaderApplication()
    {
        NLogger.APP_NAME = "Victor Reader";
        NLogger.UDP_PORT = "41707";
        DolphinSdk.Name = "VR Manager";
        DolphinSdk.Username = "VR Manager";
#pragma warning disable CS0618 // Type or member is obsolete
        DolphinSdk.Password = "<DOLPHIN_SDK_PASSWORD>";
#pragma warning restore CS0618 // Type or member is obsolete
        DolphinSdk.ScreenReaderRunning = false;

        // This instance is separate from the ShellWindow singleton registered below, and it is the
        // one that is shown.
        shellWindow = new();

        Host = Microsoft.Extensions.Hosting.Host.CreateDefaultBuilder()
            .ConfigureServices((context, services) =>
            {
                // --- Services ---
                _ = services.AddSingleton<ShellWindow>();
                _ = services.AddSingleton<ViewModelContext>();
                _ = services.AddSingleton<MainWindowViewModel>();
                ServiceRegistration.ConfigureServices(services);
            })
            .Build();
  
    }

    [STAThread]
    public static void
    Main()
    {
        // Show(true) closes the splash automatically once the application has finished loading.
        new SplashScreen("DisplayBanner.jpg").Show(true);

        ReaderApplication application = new();
        application.InitializeComponent();
        application.Run();
    }

    protected override
    async void OnStartup(StartupEventArgs e)
    {
        NLogger.Info("StartUp", "AV.xaml.cs", 65);

        // This work runs off the UI thread while the window shows. It is awaited once the window is
        // shown, so anything it throws is rethrown on the UI thread.
        Task initialization = Task.Run(InitializeInBackground);

        // This runs concurrently with the background initialisation, so the databases may not
        // exist yet when the view model is resolved.
        shellWindow.DataContext = Host.Services.GetRequiredService<MainWindowViewModel>();
        shellWindow.Show();

        base.OnStartup(e);

        // Awaiting here means an exception from the background work surfaces on the UI thread.
        await initialization;
    }

    protected override void
    OnExit(ExitEventArgs e)
    {
        // The settings backup is written last, to the same path that InitializeInBackground reads
        // on the first start after an update.
        base.OnExit(e);

        Host.Services.GetRequiredService<IDolphinBookshelfService>()?.Dispose();
        Host.Services.GetRequiredService<ViewModelContext>()?.Dispose();

        VictorReader.Properties.Settings settings = VictorReader.Properties.Settings.GetInstance();
        var backupPath = GetSettingsBackupPath();
        WritePropertiesSettingsBackup(settings, backupPath);
    }

    private void
    InitializeInBackground()
    {
        // When another instance is detected, KillCurrentProcess is called and nothing further in
        // this method runs.
        if (ProcessHelper.IsAlreadyRunning())
        {
            ProcessHelper.KillCurrentProcess();
            return;
        }

        AttachHandlers();
        CreateLibraryDatabase();
        CreateDataDatabase();

        VictorReader.Properties.Settings settings = VictorReader.Properties.Settings.GetInstance();
        // IsUpdate marks the first start after an update. The backup is applied, and the flag is
        // cleared and saved so this block runs only once. The restored values are then pushed to
        // the format helper and the favourites.
        if (settings.IsUpdate)
        {
            NLogger.Debug("First start after update. Applying settings backup...", "AV.xaml.cs", 83);
            ApplyPropertiesSettingsBackup(settings, GetSettingsBackupPath());

            settings.IsUpdate = false;
            settings.Save();
            ApplySettings(settings);
        }

        VerifyLicense();
    }

    private static void
    CreateLibraryDatabase()
    {
        ILocalDataService localDataService = Host.Services.GetRequiredService<ILocalDataService>();
        DbContextOptionsBuilder<LibraryDbContext> optionsBuilder = new();
        // The database file sits in the Config folder. Both SQLite contexts are set up the same
        // way, with lazy-loading proxies.
        _ = optionsBuilder.UseSqlite(@"Data Source=" + Path.Combine(localDataService.GetFolderPath(LocalFolderType.Config), "__iq.db"), null);
        _ = optionsBuilder.UseLazyLoadingProxies(true);

        using IServiceScope scope = Host.Services.CreateScope();
        LibraryDbContext dbContext = scope.ServiceProvider.GetRequiredService<LibraryDbContext>();
        // The options are handed to the scoped context before EnsureCreated. EnsureCreated creates
        // the database and schema when they are missing but does not migrate an existing file.
        dbContext.SetSharedOptions(optionsBuilder.Options);
        _ = dbContext.Database.EnsureCreated();

        NLogger.Info("Sqlite __iq Migration complete successfully", "AV.xaml.cs", 131);
    }

    private static void
    CreateDataDatabase()
    {
        ILocalDataService localDataService = Host.Services.GetRequiredService<ILocalDataService>();
        DbContextOptionsBuilder<DataContext> optionsBuilder = new();
        _ = optionsBuilder.UseSqlite(@"Data Source=" + Path.Combine(localDataService.GetFolderPath(LocalFolderType.Config), "_data.db"), null);
        _ = optionsBuilder.UseLazyLoadingProxies(true);

        using IServiceScope scope = Host.Services.CreateScope();
        DataContext dataContext = scope.ServiceProvider.GetRequiredService<DataContext>();
        // This mirrors CreateLibraryDatabase for the second database file, in the same Config
        // folder.
        dataContext.SetDbContextOptions(optionsBuilder.Options);
        _ = dataContext.Database.EnsureCreated();
    }

    private static string
    GetSettingsBackupPath()
    {
        return Path.Combine(Host.Services.GetRequiredService<ILocalDataService>().GetFolderPath(LocalFolderType.Settings), "av_settings_backup.xml");
    }

    private static void
    ApplySettings(VictorReader.Properties.Settings settings)
    {
        // Enum.Parse throws if the stored name is not a FileFormatType member, which stops
        // ApplySettings before the favourites are restored.
        DefaultFileFormatHelper.SetDefaultFileFormat(Enum.Parse<FileFormatType>(settings.DefaultFileFormat));

        IDolphinBookshelfService bookshelfService = Host.Services.GetRequiredService<IDolphinBookshelfService>();
        // One fixed provider is removed first. Then each non-null id in the saved collection is
        // added, and a null collection adds none.
        bookshelfService.RemoveFreeProviderFromFavorites("<FREE_PROVIDER_ID>");

        foreach (string? providerId in settings.FreeProviderIdFavorites ?? new System.Collections.Specialized.StringCollection())
        {
            if (providerId != null)
            {
                bookshelfService.AddFreeProviderToFavorites(providerId);
            }
        }
    }

    private static void
    VerifyLicense()
    {
        // The check passes only when the entry assembly's folder is known and the cryptography
        // service accepts the named file in that folder. Otherwise, a static Application method
        // looked up by reflection is invoked on the UI thread.
        bool flag = false;
        var folderPath = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly()?.Location);
        if (!string.IsNullOrEmpty(folderPath))
        {
            string text = Path.Combine(folderPath, "MAE8Q77G2LRSWJX713WK051Z.shf");
            flag = Host.Services.GetRequiredService<ICryptographyService>().AssemblyCheck([text]);
        }
        if (!flag)
        {
            var type = typeof(System.Windows.Application);
            var method = type.GetMethod(new string("ssecorPnur"[0..].ToArray().Reverse().ToArray()), Type.EmptyTypes);
            DispatcherHelper.Dispatcher.Invoke(() => method.Invoke(null, []));
        }
    }
}
