using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Wrappers;
using Microsoft.Extensions.DependencyInjection;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.DI
{
    /// <summary>
    /// Extension methods for registering Dolphin services with Microsoft Dependency Injection
    /// Usage : services.AddDolphin()
    /// </summary>
    public static class MicrosftDependecyInjectionExtentions
    {
        /// <summary>
        /// Registers Dolphin services and wrappers with Microsoft Dependency Injection
        /// </summary>
        /// <param name="services">The service collection to add Dolphin services to</param>
        /// <returns>The modified service collection</returns>
        public static IServiceCollection AddDolphin(this IServiceCollection services)
        {
            // Register services
            _ = services.AddSingleton<IDolphinBookshelfService, BookshelfService>();
            // Singletons: each container creates one instance of each service and shares it for
            // its lifetime.
            _ = services.AddSingleton<IDolphinReaderService, DolphinReaderService>();

            // Register wrappers
            _ = services.AddSingleton<IDolphinBookshelfWrapper, DolphinBookshelfWrapper>();
            // The wrappers are registered in the same way as the services, so each resolves to one
            // shared instance.
            _ = services.AddSingleton<IDolphinReaderWrapper, DolphinReader>();

            // Registers IHttpClientFactory so that registered types can request it.
            _ = services.AddHttpClient();

            // Register the lookup service
            _ = services.AddTransient<ILookupService, PageFetcher>();

            // Returns the same collection so that calls can be chained.
            return services;
        }
    }
}
