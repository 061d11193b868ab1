/*
 * Registers the application's services and view models with the dependency injection container. It
 * first pulls in the registrations from the common, licensing and file manager libraries, then
 * adds the translation, graph, math and settings services and the view models as singletons. The
 * method returns the same collection so calls can be chained.
 */
using BrailleTranslationLib.Services;
using BrailleTranslationLib.Services.Interfaces;
using CommonLib.DI;
using CommonLib.ViewModels;
using FileManagerLib.DI;
using LicensingLib.DI;
using Microsoft.Extensions.DependencyInjection;
using WebDriverLib.Services;
using WebDriverLib.Services.Interfaces;
using Microsoft.Extensions.Hosting;
using App.GraphSettings;

internal static class ApplicationBootstrapper
{

    public static IServiceCollection AddAppServices(this IServiceCollection services)
    {
        services.RegisterCommonLibServices(isPackaged: true);

        services.RegisterLicensingLibService();
        services.RegisterFileManagerLibServices();

        // Two registrations with the same implementation type give two separate singleton
        // instances, one per interface, rather than one shared object.
        services.AddSingleton<IBaseMathTranslationService, MathTranslationService>();
        services.AddSingleton<IMathBrailleTranslator, MathTranslationService>();
        services.AddSingleton<IGraphPanel, NamedPipeChannel>();

        services.AddSingleton<IMathProviderService, MathProviderService>();

        services.AddSingleton<IMapInteractionManager, GraphSettingsService>();

        services.AddSingleton<LicensedMainViewModel>();
        services.AddSingleton<GraphSettingsMenuViewModel>();

        services.AddSingleton<GenericTextEntryItemViewModel>();
        services.AddSingleton<NativeBrailleDialogViewModel>();
        services.AddSingleton<ExpressionEditorViewModel>();
        services.AddSingleton<SymbolBrowserViewModel>();

        services.AddSingleton<MathMenuViewModel>();
        return services;
    }
}
