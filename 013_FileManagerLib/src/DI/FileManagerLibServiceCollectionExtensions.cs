/*
 * Registers the file manager library's services and view models as singletons in a dependency
 * injection container. Both public entry points add the same set of registrations, and the generic
 * one lets a caller substitute a subclass of the dialog service. RegisterDialogService registers
 * the concrete dialog type once and maps both dialog interfaces to that same instance.
 */
using CommonLib.Services.Interfaces;
using FileManagerLib.Services;
using FileManagerLib.Services.Interface;
using FileManagerLib.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace FileManagerLib.DI;

public static class FileManagerLibServiceCollectionExtensions
{
    public static IServiceCollection RegisterFileManagerLibServices(this IServiceCollection services)
    {
        services.AddSingleton<IFileManagerService, FileManagerService>();
        services.AddSingleton<IDriveManagerService, DriveManagerService>();
        // Uses the plain FileManagerDialogService; the generic overload below differs only on this
        // line.
        services.RegisterDialogService<FileManagerDialogService>();
        services.AddSingleton<OpenSaveAsDialogViewModel>();
        services.AddSingleton<FileManagerSearchItemViewModel>();
        services.AddSingleton<ApplicationSettingsViewModel>();
        services.AddSingleton<YesNoDialogViewModel>();

        return services;
    }

    public static IServiceCollection RegisterFileManagerLibServices<TDialogService>(this IServiceCollection services)
        where TDialogService : FileManagerDialogService
    {
        services.AddSingleton<IFileManagerService, FileManagerService>();
        services.AddSingleton<IDriveManagerService, DriveManagerService>();
        services.RegisterDialogService<TDialogService>();
        services.AddSingleton<OpenSaveAsDialogViewModel>();
        services.AddSingleton<FileManagerSearchItemViewModel>();
        services.AddSingleton<ApplicationSettingsViewModel>();
        services.AddSingleton<YesNoDialogViewModel>();

        return services;
    }

    public static IServiceCollection RegisterDialogService<TDialogService>(this IServiceCollection services) where TDialogService : FileManagerDialogService
    {
        services.AddSingleton<TDialogService>();
        // Resolving through the concrete type makes TDialogService, IFileManagerDialogService and
        // IDialogService share one singleton instance instead of creating three separate objects.
        services.AddSingleton(provider => (IFileManagerDialogService)provider.GetRequiredService<TDialogService>());
        services.AddSingleton(provider => (IDialogService)provider.GetRequiredService<TDialogService>());

        return services;
    }
}
