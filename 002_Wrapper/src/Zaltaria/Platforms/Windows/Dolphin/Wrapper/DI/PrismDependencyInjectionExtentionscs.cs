/*
 * Registers the Dolphin bookshelf and reader services and their wrappers with a Prism container
 * registry, each as a singleton. PageFetcher is registered with plain Register, so a new instance
 * is made on each resolve of ILookupService. Prism has no built-in HttpClient factory, so one is
 * built through Microsoft dependency injection and handed to the registry as a ready instance.
 */
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Wrappers;
using Microsoft.Extensions.DependencyInjection;
using Prism.Ioc;
using System.Net.Http;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.DI
{
    /// <summary>
    /// Extension methods for registering Dolphin services with Prism
    /// Usage: public override void RegisterTypes(IContainerRegistry containerRegistry) => containerRegistry.AddDolphin();
    /// </summary>
    public static class PrismDependencyInjectionExtentionscs
    {
        public static IContainerRegistry AddDolphin(this IContainerRegistry registry)
        {

            // Register services
            registry.RegisterSingleton<IDolphinBookshelfService, BookshelfService>();


            // Register wrappers
            registry.RegisterSingleton<IDolphinBookshelfWrapper, DolphinBookshelfWrapper>();

            // Register services
            registry.RegisterSingleton<IDolphinReaderService, DolphinReaderService>();

            // Register wrappers
            registry.RegisterSingleton<IDolphinReaderWrapper, DolphinReader>();
            registry.AddHttpClient();
            _ = registry.Register<ILookupService, PageFetcher>();

            return registry;
        }
        private static void AddHttpClient(this IContainerRegistry registry)
        {
            // The ServiceCollection here is private to this call. Only the IHttpClientFactory
            // resolved from its provider reaches the Prism registry, so all consumers share that
            // one factory instance.
            var services = new ServiceCollection();
            _ = Microsoft.Extensions.DependencyInjection.HttpClientFactoryServiceCollectionExtensions.AddHttpClient(services);
            var provider = services.BuildServiceProvider();
            _ = registry.RegisterInstance(typeof(IHttpClientFactory),
                provider.GetRequiredService<IHttpClientFactory>());
        }
    }
}
