using CommonLib.DI;
using FileManagerLib.DI;
using KeyFiles.ViewModels;
using LicensingLib.DI;
using Microsoft.Extensions.DependencyInjection;

namespace KeyFiles
{
    /// <summary>
    /// What the app and its window resolve: CommonLib's navigation and local data, the file
    /// manager's services and dialogs (its dialog service is also the IDialogService), the licence
    /// service, and the window's view model.
    /// </summary>
    public static class ServiceRegistration
    {
        public static void ConfigureServices(IServiceCollection services)
        {
            services.RegisterCommonLibServices();
            services.RegisterFileManagerLibServices();
            services.RegisterLicensingLibService();
            services.AddSingleton<MainWindowViewModel>();
        }
    }
}
