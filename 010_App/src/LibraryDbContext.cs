/*
 * An Entity Framework Core context over two tables. It takes its configuration from constructor
 * options, or else from a static shared options set. Failing both, it uses a SQLite file in the
 * app's local folder with lazy-loading proxies. The static ExecuteAsync helpers build a fresh
 * context per call and dispose it after the action's task completes.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Windows.Storage;

public sealed class LibraryDbContext : DbContext
{
    /// <summary>
    /// Set at start by SetSharedOptions; every context built afterwards, and the one it is called
    /// on, uses it.
    /// </summary>
    private static DbContextOptions<LibraryDbContext> sharedOptions;

    public LibraryDbContext()
    {
    }

    public LibraryDbContext(DbContextOptions<LibraryDbContext> options) : base(options)
    {
    }

    public DbSet<ProviderCredential> ProviderTokens { get; set; }

    public DbSet<BookPreference> BookReadingPreferences { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // When no options were passed in but shared options exist, their extensions are copied
        // onto the builder. That way a parameterless context gets the same setup as one built with
        // the shared options.
        if (!optionsBuilder.IsConfigured && sharedOptions != null)
        {
            foreach (IDbContextOptionsExtension extension in sharedOptions.Extensions)
            {
                ((IDbContextOptionsBuilderInfrastructure)optionsBuilder).AddOrUpdateExtension(extension);
            }
        }
        else if (!optionsBuilder.IsConfigured)
        {
            // The fallback connection string is a decoded prefix joined with a file path under
            // ApplicationData.Current.LocalFolder.
            optionsBuilder.UseSqlite(StringDecoder.Decode(21305708) + Path.Combine(ApplicationData.Current.LocalFolder.Path, StringDecoder.Decode(21305601)));
            optionsBuilder.UseLazyLoadingProxies();
        }
    }

    public void SetSharedOptions(DbContextOptions<LibraryDbContext> options)
    {
        sharedOptions = options;
    }

    /// <summary>
    /// Runs the action on a context of its own, disposed once the action is done.
    /// </summary>
    public static async Task ExecuteAsync(Func<LibraryDbContext, Task> action)
    {
        await using LibraryDbContext database = Create();
        await action(database);
    }

    public static async Task<T> ExecuteAsync<T>(Func<LibraryDbContext, Task<T>> action)
    {
        await using LibraryDbContext database = Create();
        return await action(database);
    }

    /// <summary>
    /// Without shared options, the parameterless constructor leaves OnConfiguring to choose the
    /// SQLite fallback.
    /// </summary>
    private static LibraryDbContext Create() => sharedOptions == null ? new LibraryDbContext() : new LibraryDbContext(sharedOptions);
}
