/*
 * Entity Framework Core context for the SQLite database that holds braille document records and
 * their bookmarks. One static options object is shared by every instance: SetStaticOptions or
 * SetDbContextOptions stores it, and each With helper builds a short-lived context from it, runs
 * the callback and disposes the context when the callback finishes. A context built without
 * options copies the static options' extensions in OnConfiguring or, when none are set, uses a
 * SQLite file in the app's local folder with lazy-loading proxies.
 */
using BrailleReaderLib.Models;
using Microsoft.EntityFrameworkCore;

namespace BrailleReaderLib.Data
{
    public class DataContext : DbContext
    {
        public const string DbName = "braillereaderdata.db";

        /// <summary>
        /// The editor names its log and data folders after this.
        /// </summary>
        public const string APP_NAME = "KeyBRF";

        /// <summary>
        /// Static, so a value set through either setter is seen by every context and every With
        /// call.
        /// </summary>
        static DbContextOptions<DataContext>? DbContextOptions;

        //Used by dependency injection
        public DataContext()
        {
        }

        public DataContext(DbContextOptions<DataContext> options) : base(options)
        {
        }

        public DbSet<BrailleDocument> Documents { get; set; }

        public DbSet<Bookmark> Bookmarks { get; set; }

        public static void SetStaticOptions(DbContextOptions<DataContext> options)
        {
            DbContextOptions = options;
        }

        /// <summary>
        /// Though an instance method, it writes the same static field as SetStaticOptions.
        /// </summary>
        public void SetDbContextOptions(DbContextOptions<DataContext> options)
        {
            DbContextOptions = options;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!optionsBuilder.IsConfigured && DbContextOptions != null)
            {
                // A context built before SetDbContextOptions runs takes the options handed over.
                foreach (var extension in DbContextOptions.Extensions)
                {
                    ((Microsoft.EntityFrameworkCore.Infrastructure.IDbContextOptionsBuilderInfrastructure)optionsBuilder).AddOrUpdateExtension(extension);
                }
            }
            else if (!optionsBuilder.IsConfigured)
            {
                // Setup the SQLite Connection
                optionsBuilder.UseSqlite($"Data Source=" + Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, DbName));
                // Proxies let virtual navigation properties such as Bookmark.Document load on
                // first access.
                optionsBuilder.UseLazyLoadingProxies(); // Enable lazy loading
            }
        }

        public static async Task<T> With<T>(Func<DataContext, Task<T>> callback)
        {
            // The null-forgiving operator means the options must already be set; the context is
            // disposed only after the awaited callback completes, so returned entities outlive the
            // context that loaded them.
            using var dbContext = new DataContext(DbContextOptions!);
            return await callback(dbContext);
        }

        public static async Task With(Func<DataContext, Task> callback)
        {
            using var dbContext = new DataContext(DbContextOptions!);
            await callback(dbContext);
        }

        public static T With<T>(Func<DataContext, T> callback)
        {
            using var dbContext = new DataContext(DbContextOptions!);
            return callback(dbContext);
        }
    }
}
