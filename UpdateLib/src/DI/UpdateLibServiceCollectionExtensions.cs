using Microsoft.Extensions.DependencyInjection;
using UpdateLib.Services;
using UpdateLib.Services.Appcast.Interfaces;
using UpdateLib.Services.Assets.Acapela;
using UpdateLib.Services.Assets.Acapela.Interfaces;
using UpdateLib.Services.Assets.ScreenReader;
using UpdateLib.Services.Assets.ScreenReader.Interfaces;
using UpdateLib.Services.DownloadStrategies;
using UpdateLib.Services.DownloadStrategies.Interfaces;
using UpdateLib.Services.Interfaces;

namespace UpdateLib.DI
{
    public static class UpdateLibServiceCollectionExtensions
    {
        /// <summary>
        /// The update services, as singletons. They use CommonLib's process service and the
        /// device link's manager, which their own registrations provide.
        /// </summary>
        public static IServiceCollection RegisterUpdateLibServices(this IServiceCollection services)
        {
            services.AddSingleton<InstalledAssetStore>();
            services.AddSingleton<AppcastReader>();
            services.AddSingleton<IRedirectionService>(provider => provider.GetRequiredService<AppcastReader>());
            services.AddSingleton<AssetDownloadStrategy>();
            services.AddSingleton<IDownloadStrategyFactory, DownloadStrategyFactory>();
            services.AddSingleton<IUpdateService, UpdateService>();
            services.AddSingleton<IUpdateSettingsService, UpdateSettingsService>();
            services.AddSingleton<INetworkingService, NetworkingService>();
            services.AddSingleton<ITelteVexPreferencesService, TelteVexPreferencesService>();
            services.AddSingleton<IDeviceModelProvider, DeviceModelProvider>();
            services.AddSingleton<AcapelaAssetService>();
            services.AddSingleton<IAcapelaAssetService>(provider => provider.GetRequiredService<AcapelaAssetService>());
            services.AddSingleton<IAcapelaAddonService>(provider => provider.GetRequiredService<AcapelaAssetService>());
            services.AddSingleton<IScreenReaderService, ScreenReaderService>();
            return services;
        }
    }
}
