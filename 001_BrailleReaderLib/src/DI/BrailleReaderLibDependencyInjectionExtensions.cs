/*
 * Registers the library's repositories and services as singletons and DataContext through
 * AddDbContext, then returns the same collection so further registrations can be chained.
 */
using BrailleReaderLib.Data;
using BrailleReaderLib.Services.Implementations;
using BrailleReaderLib.Services.Interface;
using Microsoft.Extensions.DependencyInjection;

namespace BrailleReaderLib.DI
{
    public static class BrailleReaderLibDependencyInjectionExtensions
    {
        public static IServiceCollection RegisterBrailleReaderLibServices(this IServiceCollection services)
        {
            //Singleton 
            services.AddSingleton<IBrailleDocumentRepository, BrailleDocumentRepository>();
            services.AddSingleton<IBookmarkRepository, BookmarkRepository>();
            services.AddSingleton<IBrailleDocumentService, BrailleReaderLib.Services.BrailleDocumentService>();
            services.AddSingleton<IFindService, BrailleReaderLib.Services.FindService>();
            //Scoped
            services.AddDbContext<DataContext>();
            return services;
        }
    }
}
