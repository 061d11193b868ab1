/*
 * Extension method that fills a Microsoft.Extensions.DependencyInjection collection for the app.
 * It runs the common-library registration first, then adds the app's repository, settings store,
 * find and storage services and its view models as singletons, then runs the licensing,
 * file-manager and braille-reader library registrations. It returns the same collection so calls
 * can be chained.
 */
using App.Shell;
using BrailleReaderLib.DI;
using BrailleReaderLib.Services;
using BrailleReaderLib.Services.Interface;
using BrailleReaderLib.ViewModels;
using CommonLib.DI;
using CommonLib.Services.Interfaces;
using FileManagerLib.DI;
using FileManagerLib.Services.Interface;
using LicensingLib.DI;
using Microsoft.Extensions.DependencyInjection;

internal static class AppServiceRegistration
{
    public static IServiceCollection RegisterAppServices(this IServiceCollection services)
    {
        services.RegisterCommonLibServices(true);
        services.AddSingleton<IBrailleDocumentRepository2, BrailleDocumentService>();
        services.AddSingleton<ISettingsStore, AppPreferences>();
        services.AddSingleton<IFindService, FindService>();
        services.AddSingleton<IStorageService, ExistingInstanceManager>();
        services.AddSingleton<FileMenuViewModel>();
        services.AddSingleton<MainWindowViewModel>();
        services.AddSingleton<BrailleEditorViewModel>();
        services.AddSingleton<BrailleDocumentMenuViewModel>();
        services.AddSingleton<SettingsViewModel>();
        services.AddSingleton<TranslatorMenuViewModel>();
        services.AddSingleton<TextMenuItemViewModel>();
        services.AddSingleton<FindReplaceDialogViewModel>();
        services.RegisterLicensingLibService();
        services.RegisterFileManagerLibServices();
        // The factory runs on the first request for IDialogService, not here, so
        // IFileManagerDialogService only has to be registered by then. GetRequiredService throws
        // if it is not. Because IDialogService is a singleton, later requests reuse that first
        // result.
        services.AddSingleton<IDialogService>(serviceProvider => serviceProvider.GetRequiredService<IFileManagerDialogService>());
        services.RegisterBrailleReaderLibServices();
        return services;
    }
}
