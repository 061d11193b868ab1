using System.Text;
using BrailleReaderLib.Data;
using BrailleReaderLib.DI;
using BrailleReaderLib.Services;
using BrailleReaderLib.Services.Interface;
using BrailleReaderLib.Utils;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Implementations = BrailleReaderLib.Services.Implementations;

namespace Program.Tests.BrailleReaderLib;

// DataContext keeps its options in a static field, so these tests never run beside each other.
[Collection(nameof(DocumentStoreTests))]
public sealed class DocumentStoreTests : IDisposable
{
    private readonly string _dir = Directory.CreateTempSubdirectory("brl-").FullName;
    private readonly ServiceProvider _services;

    public DocumentStoreTests()
    {
        var options = new DbContextOptionsBuilder<DataContext>()
            .UseSqlite("Data Source=" + Path.Combine(_dir, DataContext.DbName))
            .UseLazyLoadingProxies()
            .Options;
        using (var context = new DataContext(options))
        {
            context.Database.EnsureCreated();
        }
        DataContext.SetStaticOptions(options);
        _services = new ServiceCollection().RegisterBrailleReaderLibServices().BuildServiceProvider();
    }

    public void Dispose()
    {
        _services.Dispose();
        SqliteConnection.ClearAllPools();
        Directory.Delete(_dir, true);
    }

    private T Get<T>() where T : notnull => _services.GetRequiredService<T>();

    private string WriteFile(string name, string text)
    {
        string path = Path.Combine(_dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public async Task OpeningABrfFileRecordsItsUnicodeChecksumAndClosingKeepsTheCursor()
    {
        var service = Get<IBrailleDocumentService>();
        string path = WriteFile("story.brf", "AB C\n");

        var opened = await service.OpenDocument(path);

        Assert.Equal("story.brf", opened!.FileName);
        Assert.Equal(BrailleDocumentService.GetDocumentChecksumByContent("⠁⠃ ⠉\n"), opened.CheckSum);
        Assert.Null(await service.OpenDocument(Path.Combine(_dir, "missing.brf")));

        opened.CursorPosition = 3;
        Assert.True(await service.CloseDocumentAsync(opened, "⠁⠃ ⠉\n"));
        File.WriteAllText(path, "A\n");
        var reopened = await service.OpenDocument(path);

        Assert.Equal(opened.DocumentId, reopened!.DocumentId);
        Assert.Equal(3, reopened.CursorPosition);
        Assert.Equal(BrailleDocumentService.GetDocumentChecksumByContent("⠁\n"), reopened.CheckSum);
        Assert.Single(await Get<IBrailleDocumentRepository>().GetDocumentsByLastOpenedAsync(10));
    }

    [Fact]
    public async Task TheLastOpenedListPutsTheNewestFirst()
    {
        var service = Get<IBrailleDocumentService>();
        var repository = Get<IBrailleDocumentRepository>();
        foreach (string name in new[] { "a.brf", "b.txt", "c.brf" })
        {
            await service.OpenDocument(WriteFile(name, "A"));
        }
        await service.OpenDocument(Path.Combine(_dir, "a.brf"));

        var lastTwo = await repository.GetDocumentsByLastOpenedAsync(2);

        Assert.Equal(["a.brf", "c.brf"], lastTwo.Select(d => d.FileName));
        Assert.Equal("a.brf", (await repository.GetLastOpenDocument())!.FileName);
        Assert.Equal(1, await repository.DeleteDocumentAsync((await repository.GetLastOpenDocument())!));
        Assert.Equal("c.brf", (await repository.GetLastOpenDocument())!.FileName);
    }

    [Fact]
    public async Task BookmarksAreCreatedListedRenamedAndDeletedForTheOpenDocument()
    {
        var bookmarks = Get<IBookmarkRepository>();
        await Assert.ThrowsAsync<NullReferenceException>(() => bookmarks.CreateBookmark("none", 1));
        await Get<IBrailleDocumentService>().OpenDocument(WriteFile("other.brf", "ABCD"));
        await bookmarks.CreateBookmark("other", 0);

        await Get<IBrailleDocumentService>().OpenDocument(WriteFile("book.brf", "ABCDEFGH"));
        await bookmarks.CreateBookmark("start", 0);
        await bookmarks.CreateBookmark("middle", 4);
        await bookmarks.EditBookmark(4, "centre");
        Assert.Equal("centre", (await bookmarks.GetBookmark(4)).Name);

        await bookmarks.DeleteBookmark(0);

        Assert.Equal(["other", "centre"], (await bookmarks.GetBookmarks()).Select(b => b.Name));
        await Assert.ThrowsAsync<InvalidOperationException>(() => bookmarks.DeleteBookmark(0));
    }

    [Fact]
    public async Task EditsAndReplacementsAreWrittenAtTheirByteOffsetsAndSurviveAReopen()
    {
        var service = Get<IBrailleDocumentService>();
        var repository = (Implementations.BrailleDocumentRepository)Get<IBrailleDocumentRepository>();
        string path = WriteFile("edit.brf", "0123456789ABCDEF");
        var opened = await service.OpenDocument(path);
        await Get<IBookmarkRepository>().CreateBookmark("here", 8);

        await repository.SaveEdits(8, "xy");
        await repository.SaveReplacements([(2, "Z"), (12, "Q")]);
        await Assert.ThrowsAsync<Exception>(() => repository.SaveEdits(3, "no bookmark"));

        Assert.Equal("01Z34567xyABQDEF", File.ReadAllText(path, Encoding.UTF8));
        Assert.Equal("xyAB", await repository.GetBraille(8, 12));
        Assert.Equal(16, await repository.GetFileLength());
        var reopened = await service.OpenDocument(path);
        Assert.Equal(opened!.DocumentId, reopened!.DocumentId);
        Assert.Equal(BrailleDocumentService.GetDocumentChecksumByContent(BrailleUtils.AsciiBrailleToUnicodeBraille("01Z34567xyABQDEF")), reopened.CheckSum);
        // In a Unicode braille file each cell is three bytes; the cells beside a replaced one stay whole.
        string unicode = WriteFile("cells.brl", "⠁⠃⠉⠙");
        await service.OpenDocument(unicode);
        await repository.SaveReplacements([(0, "⠿"), (6, "⠶")]);
        Assert.Equal("⠿⠃⠶⠙", File.ReadAllText(unicode, Encoding.UTF8));
    }
}
