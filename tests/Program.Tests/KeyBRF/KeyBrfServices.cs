extern alias KeyBRFApp;

using App.Shell;
using BrailleReaderLib.Data;
using BrailleReaderLib.DI;
using CommonLib.DI;
using LicensingLib.DI;
using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace Program.Tests.KeyBRF;

/// <summary>
/// The editor's services over a SQLite store in a temp folder.
/// </summary>
public abstract class KeyBrfServices : IDisposable
{
    protected readonly string _dir = Directory.CreateTempSubdirectory("keybrf-").FullName;
    private readonly ServiceProvider _services;
    protected readonly List<NavigationContext> _shown = [];

    protected KeyBrfServices()
    {
        // The start's CreateDataBase, on a temp folder.
        var options = new DbContextOptionsBuilder<DataContext>()
            .UseSqlite("Data Source=" + Path.Combine(_dir, "brldata.db"))
            .UseLazyLoadingProxies()
            .Options;
        using (var context = new DataContext(options))
        {
            context.Database.EnsureCreated();
        }
        DataContext.SetStaticOptions(options);
        // AppServiceRegistration as it joins what these jobs use. The file manager's registration names its WPF
        // dialogs and can't load here, so the tests take no dialog service and the paths that open none.
        _services = new ServiceCollection()
            .RegisterCommonLibServices()
            .AddSingleton<IBrailleDocumentRepository2, BrailleDocumentService>()
            .AddSingleton<KeyBRFApp::ISettingsStore, AppPreferences>()
            .AddSingleton<IStorageService, ExistingInstanceManager>()
            .AddSingleton<BrailleEditorViewModel>()
            .AddSingleton<BrailleDocumentMenuViewModel>()
            .AddSingleton<TranslatorMenuViewModel>()
            .RegisterLicensingLibService()
            .AddSingleton<IFileManagerDialogService>(_ => null!)
            .RegisterBrailleReaderLibServices()
            .BuildServiceProvider();
        Get<INavigationService>().OnNavigationEvent += (_, context) => _shown.Add(context);
    }

    public void Dispose()
    {
        _services.Dispose();
        SqliteConnection.ClearAllPools();
        Directory.Delete(_dir, true);
    }

    protected T Get<T>() where T : notnull => _services.GetRequiredService<T>();

    protected string WriteFile(string name, string text)
    {
        string path = Path.Combine(_dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    protected static BrailleDocument EditorDocument(NavigationContext context)
    {
        Assert.IsType<BrailleEditorViewModel>(context.ViewModel);
        return Assert.IsType<BrailleDocument>(context.NavigationParameters![DocumentNavigationParameter.DOCUMENT]);
    }
}
