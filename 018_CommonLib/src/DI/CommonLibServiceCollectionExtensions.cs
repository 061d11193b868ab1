/*
 * Registers the library's services as singletons in a dependency injection container.
 * RegisterCommonLibServices picks the local data service according to isPackaged, then adds the
 * process service and the navigation services. The dialog service is left to a separate
 * RegisterDialogService call.
 */
using System;
using CommonLib.Services;
using CommonLib.Services.Interfaces;
using CommonLib.Services.Processes;
using CommonLib.Services.Processes.Interfaces;
using CommonLib.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace CommonLib.DI;

public static class CommonLibServiceCollectionExtensions
{
    public static IServiceCollection RegisterCommonLibServices(this IServiceCollection services, bool isPackaged = true)
    {
        if (isPackaged)
        {
            services.AddSingleton<ILocalDataService, LocalPackageDataService>();
        }
        else
        {
            services.AddSingleton<ILocalDataService, LocalProcessDataService>();
        }

        services.AddSingleton<IProcessService, ProcessService>();

        services.RegisterNavigationServices();

        return services;
    }

    public static IServiceCollection RegisterNavigationServices(this IServiceCollection services)
    {
        services.AddSingleton<INavigationService, NavigationService>();
        // The factory resolves any page type from the container and casts it. An unregistered type
        // makes GetRequiredService throw, and a type that does not derive from
        // AbstractBaseViewModel fails the cast.
        services.AddSingleton(serviceProvider => new Func<Type, AbstractBaseViewModel>(pageType => (AbstractBaseViewModel)serviceProvider.GetRequiredService(pageType)));


        return services;
    }

    public static IServiceCollection RegisterDialogService(this IServiceCollection services)
    {
        services.AddSingleton<IDialogService, DialogService>();
        return services;
    }
}
