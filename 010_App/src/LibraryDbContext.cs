using System.IO;
using Microsoft.EntityFrameworkCore;
using Windows.Storage;

public sealed class LibraryDbContext : DbContext
{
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
        // Configures SQLite only when no options were supplied, so the options constructor keeps
        // full control.
        if (!optionsBuilder.IsConfigured)
        {
            // The database file sits in the app's local data folder.
            optionsBuilder.UseSqlite(StringDecoder.Decode(21305708) + Path.Combine(ApplicationData.Current.LocalFolder.Path, StringDecoder.Decode(21305601)));
            // Lazy loading through proxies needs virtual navigation properties on the entities.
            optionsBuilder.UseLazyLoadingProxies();
        }
    }
}
