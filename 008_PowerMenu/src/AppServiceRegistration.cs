/*
 * Registers the main window, the view models, the power and app-list services, and the common,
 * dialog and licensing services with the DI container, then adds a factory that resolves view
 * models by Type. ShellWindow is a singleton built on first request, and its DataContext is the
 * singleton LicensedMainWindowViewModel, so the window and the container share one view model
 * instance.
 */
using CommonLib.DI;
using CommonLib.ViewModels;
using TelteVex.src.Services;
using LicensingLib.DI;
using Microsoft.Extensions.DependencyInjection;
using PowerMenu;
using System;

internal static class AppServiceRegistration
{
    public static IServiceCollection AddAppServices(this IServiceCollection services)
    {
        services.AddSingleton<ShellWindow>(isp => new ShellWindow
        {
            // Inject DI-created LicensedMainWindowViewModel into the XAML DataContext
            DataContext = isp.GetRequiredService<LicensedMainWindowViewModel>()
        });

        services.RegisterCommonLibServices(false);
        services.RegisterDialogService();

        services.AddSingleton<IRepositoryItemStore, StartMenuAppProvider>();
        services.AddSingleton<IOperationSteps, PowerActions>();
        services.AddSingleton<IWorkflowHost, PowerStateMonitor>();

        services.AddSingleton<LicensedMainWindowViewModel>();
        services.AddSingleton<PinnedAppsViewModel>();
        services.AddSingleton<HomeMenuViewModel>();

        // Transient, so each resolve, including through the factory below, yields a fresh page
        // view model.
        services.AddTransient<MenuPageViewModel>();

        services.AddSingleton<StatusBarViewModel>();

        // Register the licensing services
        services.RegisterLicensingLibService();

        // The factory throws if the type is not registered, and the cast throws if the resolved
        // object is not an AbstractBaseViewModel.
        services.AddSingleton<Func<Type, AbstractBaseViewModel>>(isp => t =>
        {
            return (AbstractBaseViewModel)isp.GetRequiredService(t);
        });

        return services;
    }
}
