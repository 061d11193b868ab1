using App.Bookshelf;
using BrailleReaderLib.DI;
using CommonLib.DI;
using CommonLib.ViewModels;
using FileManagerLib.DI;
using LicensingLib.DI;
using Microsoft.Extensions.DependencyInjection;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.DI;

/// <summary>
/// What the reader and its screens resolve: CommonLib's navigation and local data, the file
/// manager's dialogs (its dialog service is also the IDialogService), the braille documents, the
/// Dolphin bookshelf and reader (with the HTTP client factory), the licence service, the local
/// database, the provider sign-in chain and each screen it navigates to.
/// </summary>
public static class ServiceRegistration
{
    public static void ConfigureServices(IServiceCollection services)
    {
        services.RegisterFileManagerLibServices();
        AddReaderServices(services);

        services.AddSingleton<BookshelfInitViewModel>();
        services.AddSingleton<BookshelfPageViewModel>();
        services.AddSingleton<SettingsViewModel>();
        services.AddSingleton<FormatMenuViewModel>();
        services.AddSingleton<FormatSelectionViewModel>();
        services.AddSingleton<LoginViewModel>();
        services.AddTransient<BookReaderViewModel>();
        services.AddSingleton<HeadingSelectionViewModel>();
        services.AddSingleton<ReaderModeMenuViewModel>();
        services.AddSingleton<WhereAmIDialogViewModel>();
        services.AddSingleton<FileInfoDialogViewModel>();
        services.AddTransient<BrailleEditorViewModel>();
        services.AddSingleton<ProviderListViewModel>();
        services.AddSingleton<ContentProviderListViewModel>();
        services.AddSingleton<CategoryListViewModel>();
        services.AddSingleton<CategoryMenuViewModel>();
        services.AddSingleton<BookSelectionViewModel>();
        services.AddSingleton<BookInfoViewModel>();
        services.AddSingleton<BookshelfViewModel>();
        services.AddTransient<BookDownloadViewModel>();
        services.AddTransient<ImportBookViewModel>();
        services.AddSingleton<MagazineListViewModel>();
        services.AddSingleton<MagazineListViewModel2>();
        services.AddSingleton<MagazineDetailViewModel>();
        services.AddTransient<IssueDownloadViewModel>();
        services.AddTransient<GenericTextEntryItemViewModel>();
        services.AddTransient<SearchNavigateItemViewModel>();
    }

    /// <summary>
    /// The services, without the file manager's dialogs and the screens, which are windows' and
    /// views' own.
    /// </summary>
    internal static void AddReaderServices(IServiceCollection services)
    {
        services.RegisterCommonLibServices();
        services.RegisterBrailleReaderLibServices();
        services.AddDolphin();
        services.RegisterLicensingLibService();
        services.AddDbContext<LibraryDbContext>();

        services.AddSingleton<IReaderPreferences, PreferenceService>();
        services.AddSingleton<IReaderSettingsStore, ContentDataService>();
        services.AddSingleton<IMessageSender, ProviderTokenService>();
        services.AddSingleton<IProviderFactory, DefaultItem>();
        services.AddSingleton<IContentProviderLoader, RenderInfoProvider>();
        services.AddSingleton<IContentConverter, AuthenticationService>();
        services.AddSingleton<IContentLoader, ContentRenderLoader>();
        services.AddSingleton<IContentService, BookshelfClient>();
        services.AddTransient<IReaderSession, ReaderSession>();
        services.AddSingleton<IReaderThemeProvider, EmptyNavigationViewModel>();
    }
}
