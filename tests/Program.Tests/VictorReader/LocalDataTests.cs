extern alias VictorReader;

using BrailleReaderLib.Data;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

using IContentLoader = VictorReader::IContentLoader;
using IMessageSender = VictorReader::IMessageSender;
using IReaderSettingsStore = VictorReader::IReaderSettingsStore;
using LibraryDbContext = VictorReader::LibraryDbContext;
using LoadOptions = VictorReader::LoadOptions;
using AuthenticationTokens = VictorReader::AuthenticationTokens;
using ProviderTokenService = VictorReader::ProviderTokenService;
using ServiceRegistration = VictorReader::ServiceRegistration;

namespace Program.Tests.VictorReader;

// LibraryDbContext and DataContext keep their options in static fields, so these tests run beside
// no other test that sets them.
[Collection(nameof(Program.Tests.BrailleReaderLib.DocumentStoreTests))]
public sealed class LocalDataTests : IDisposable
{
    private readonly string _config = Directory.CreateTempSubdirectory("vr-").FullName;
    private readonly ServiceProvider _services;

    public LocalDataTests()
    {
        var services = new ServiceCollection();
        ServiceRegistration.AddReaderServices(services);
        _services = services.BuildServiceProvider();

        // As ReaderApplication.CreateLibraryDatabase and CreateDataDatabase do at start, in the Config folder.
        using IServiceScope scope = _services.CreateScope();
        LibraryDbContext library = scope.ServiceProvider.GetRequiredService<LibraryDbContext>();
        library.SetSharedOptions(new DbContextOptionsBuilder<LibraryDbContext>().UseSqlite("Data Source=" + Path.Combine(_config, "__iq.db")).UseLazyLoadingProxies().Options);
        library.Database.EnsureCreated();
        DataContext data = scope.ServiceProvider.GetRequiredService<DataContext>();
        data.SetDbContextOptions(new DbContextOptionsBuilder<DataContext>().UseSqlite("Data Source=" + Path.Combine(_config, "_data.db")).UseLazyLoadingProxies().Options);
        data.Database.EnsureCreated();
    }

    public void Dispose()
    {
        _services.Dispose();
        SqliteConnection.ClearAllPools();
        Directory.Delete(_config, true);
    }

    [Fact]
    public async Task TheDatabasesAreCreatedAtStartAndKeepEachBooksReadMode()
    {
        Assert.True(File.Exists(Path.Combine(_config, "__iq.db")));
        Assert.True(File.Exists(Path.Combine(_config, "_data.db")));

        var store = _services.GetRequiredService<IReaderSettingsStore>();
        Assert.Equal(LoadOptions.Default, await store.GetLoadOptionAsync("book-1"));
        await store.SavePreferenceAsync("book-1", LoadOptions.TextOnly);
        await store.SavePreferenceAsync("book-2", LoadOptions.TextOnly);
        await store.SavePreferenceAsync("book-1", LoadOptions.TextAndAudio);
        Assert.Equal(LoadOptions.TextAndAudio, await store.GetLoadOptionAsync("book-1"));
        Assert.Equal(LoadOptions.TextOnly, await store.GetLoadOptionAsync("book-2"));

        await store.RemoveAsync("book-1");
        Assert.Equal(LoadOptions.Default, await store.GetLoadOptionAsync("book-1"));
        Assert.Equal(LoadOptions.TextOnly, await store.GetLoadOptionAsync("book-2"));

        await store.ClearPreferencesAsync();
        Assert.Equal(LoadOptions.Default, await store.GetLoadOptionAsync("book-2"));
    }

    [Fact]
    public async Task ASignInsTokensAreSavedPerProviderReadBackAndRemoved()
    {
        var sender = _services.GetRequiredService<IMessageSender>();
        var loader = _services.GetRequiredService<IContentLoader>();
        DateTimeOffset expiry = DateTimeOffset.UtcNow.AddHours(1);

        sender.SendMessage("provider", new AuthenticationTokens { AccessToken = "access", RefreshToken = "refresh", ExpirationDateUtc = expiry });
        sender.SendMessage("provider", new AuthenticationTokens { AccessToken = "access-2", RawResponse = "{}" });

        AuthenticationTokens tokens = loader.GetAuthenticationTokens("provider");
        Assert.Equal(("access-2", "", "{}"), (tokens.GetAccessToken(), tokens.GetRefreshToken(), tokens.GetRawResponse()));
        Assert.NotNull(tokens.GetExpiry());
        Assert.Null(loader.GetAuthenticationTokens("other"));

        await LibraryDbContext.ExecuteAsync(database => ProviderTokenService.RemoveTokenAsync(database, "provider"));
        Assert.Null(loader.GetAuthenticationTokens("provider"));
    }
}
