using Microsoft.Extensions.DependencyInjection;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.DI;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

namespace Program.Tests.ZaltariaPlatformsWindowsDolphinWrapper;

// The services run on the DolphinNative stand-in, which keeps its books folder under the program name DolphinSdk gives:
// each test gets its own program name, source folder and services, and its folders go with it.
public abstract class DolphinStandInTests : IDisposable
{
    protected static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
    protected readonly ServiceProvider _services = new ServiceCollection().AddDolphin().BuildServiceProvider();
    protected readonly string _program = "Tests-" + Guid.NewGuid().ToString("N");
    protected readonly string _source = Directory.CreateTempSubdirectory().FullName;

    protected DolphinStandInTests()
    {
        DolphinSdk.Name = _program;
        DolphinSdk.Username = "user";
        DolphinSdk.Password = "password";
    }

    public void Dispose()
    {
        _services.Dispose();
        Directory.Delete(_source, true);
        string programFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), _program);
        if (Directory.Exists(programFolder))
            Directory.Delete(programFolder, true);
    }
}

public sealed class DolphinServicesTests : DolphinStandInTests
{
    private async Task<(IDolphinBookshelfService Bookshelf, Book Book, string File)> ImportAsync(string name, string text)
    {
        var bookshelf = _services.GetRequiredService<IDolphinBookshelfService>();
        await bookshelf.InitializeBookshelfAsync().WaitAsync(Wait);
        string file = Path.Combine(_source, name);
        File.WriteAllText(file, text);
        await bookshelf.ImportBookAsync(file).WaitAsync(Wait);
        return (bookshelf, Assert.Single(await bookshelf.GetBooksAsync()), file);
    }

    [Fact]
    public async Task AnImportedFileIsListedAsALocalBookAndIsNotImportedTwice()
    {
        var (bookshelf, book, file) = await ImportAsync("Moby Dick.txt", "# Loomings\nCall me Ishmael.");

        Assert.Equal("Moby Dick", book.Title);
        Assert.True(book.AvailableLocally);
        Assert.Equal(HandleType.Book, book.Handle.Type);
        var location = Assert.Single(book.LocationsList);
        Assert.NotEqual(file, location.Url);
        Assert.Equal(File.ReadAllText(file), File.ReadAllText(location.Url));

        await Assert.ThrowsAsync<DolphinAlreadyImportedException>(() => bookshelf.ImportBookAsync(file).WaitAsync(Wait));
    }

    [Fact]
    public async Task LoginAndDownloadFailAsWithAnUnreachableServer()
    {
        var (bookshelf, book, _) = await ImportAsync("book.txt", "text");

        await Assert.ThrowsAsync<DolphinLoginFailedException>(() => bookshelf.LoginAsync("provider", "user", "password", false).WaitAsync(Wait));
        var failure = await Assert.ThrowsAsync<DolphinDownloadBookFailedException>(() => bookshelf.DownloadBookAsync(book.Handle.Id, "text/plain").WaitAsync(Wait));
        Assert.False(string.IsNullOrEmpty(failure.DolphinMessage));
    }

    [Fact]
    public async Task ABookTheEngineLoadsAtOnceAnswersSuccessOnEveryLoad()
    {
        var (_, book, _) = await ImportAsync("book.txt", "# One\ntext");
        var reader = _services.GetRequiredService<IDolphinReaderService>();
        reader.InitializeUstReader(new ReaderTheme("#000000", "#FFFFFF", "#FFFF00", "#00FFFF", "#FF00FF"));

        // The stand-in raises OnDocumentLoaded inside LoadBook, so the answer can come before LoadBookAsync returns.
        for (int load = 0; load < 50; load++)
            Assert.Equal(OperationStatus.Success, await reader.LoadBookAsync(book.LocationsList[0].Url, string.Empty, false).WaitAsync(Wait));
    }

    [Fact]
    public async Task TheReaderLoadsTheImportedBookAndMovesByPageHeadingAndBookmark()
    {
        var (_, book, _) = await ImportAsync("book.txt", "# One\nfirst page\f## Two\nsecond page\f# Three\nthird page");
        var reader = _services.GetRequiredService<IDolphinReaderService>();
        reader.InitializeUstReader(new ReaderTheme("#000000", "#FFFFFF", "#FFFF00", "#00FFFF", "#FF00FF"));

        Assert.Equal(OperationStatus.Failure, await reader.LoadBookAsync(Path.Combine(_source, "missing.txt"), string.Empty, false).WaitAsync(Wait));
        Assert.Equal(OperationStatus.Success, await reader.LoadBookAsync(book.LocationsList[0].Url, string.Empty, false).WaitAsync(Wait));

        var information = reader.GetBookInformation();
        Assert.Equal(3u, information.PageCount);
        Assert.Equal(["1", "2", "3"], information.Pages.Select(page => page.Text));
        Assert.Equal([("One", 1), ("Two", 2), ("Three", 1)], information.TableOfContents.Select(heading => (heading.Name, heading.Level)));

        Assert.True(reader.NavigationOfMode(ReaderNavigationMode.Page, true));
        Assert.Equal(1, reader.GetBookPositionInfo().CurrentPage);
        Assert.True(reader.HeadingsNavigateTo(2));
        Assert.Equal(2, reader.GetBookPositionInfo().CurrentPage);
        Assert.True(reader.NavigatePreviousHeading(1));
        Assert.Equal(0u, reader.GetBookPositionInfo().CurrentHeading);

        Assert.True(reader.AddBookmark(2, 0, "third"));
        string bookmarks = Path.Combine(_source, "bookmarks");
        reader.SaveBookmarks(bookmarks);
        Assert.True(reader.RemoveBookmark(0));
        Assert.Equal(1, reader.LoadBookmarks(bookmarks));
        Assert.Equal(("third", "3"), (reader.GetBookmarkText(0), reader.GetBookmarkPageText(0)));
        Assert.True(reader.NavigateToBookmark(0));
        Assert.Equal(2u, reader.GetBookPositionInfo().CurrentHeading);
    }
}
