extern alias VictorReader;

using Microsoft.Extensions.DependencyInjection;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.DI;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;

using BookNavigationEventArgs = VictorReader::BookNavigationEventArgs;
using BookNavigator = VictorReader::BookNavigator;
using HtmlDocumentWrapper = VictorReader::HtmlDocumentWrapper;
using LinkLauncher = VictorReader::LinkLauncher;
using NavigationModeCatalog = VictorReader::NavigationModeCatalog;
using PositionKey = VictorReader::PositionKey;
using ReaderSession = VictorReader::ReaderSession;
using ReadingPosition = VictorReader::ReadingPosition;
using StatusReport = VictorReader::StatusReport;
using ViewModelContext = VictorReader::ViewModelContext;

namespace Program.Tests.VictorReader;

// The reader's helpers on the DolphinNative stand-in, which reads a book as plain text: a form feed starts a page and
// '#' a heading.
[Collection(nameof(ReaderTests))]
public sealed class ReaderTests : ZaltariaPlatformsWindowsDolphinWrapper.DolphinStandInTests
{
    private async Task<IDolphinBookshelfService> ImportAsync(params (string Name, string Text)[] books)
    {
        var bookshelf = _services.GetRequiredService<IDolphinBookshelfService>();
        await bookshelf.InitializeBookshelfAsync().WaitAsync(Wait);
        foreach (var (name, text) in books)
        {
            string file = Path.Combine(_source, name);
            File.WriteAllText(file, text);
            await bookshelf.ImportBookAsync(file).WaitAsync(Wait);
        }
        return bookshelf;
    }

    // As BookReaderViewModel.LoadBookAsync opens a book: the reader loads the bookshelf's copy.
    private async Task<IDolphinReaderService> OpenAsync(string text)
    {
        var bookshelf = await ImportAsync(("book.txt", text));
        Book book = Assert.Single(await bookshelf.GetBooksAsync());
        var reader = _services.GetRequiredService<IDolphinReaderService>();
        reader.InitializeUstReader(new ReaderTheme("#000000", "#FFFFFF", "#FFFF00", "#00FFFF", "#FF00FF"));
        Assert.Equal(OperationStatus.Success, await reader.LoadBookAsync(book.LocationsList[0].Url, string.Empty, true, 0).WaitAsync(Wait));
        return reader;
    }

    [Fact]
    public async Task AnOpenBookMovesByChapterParagraphAndToItsEnd()
    {
        var reader = await OpenAsync("# One\nfirst page\f## Two\nsecond page\f# Three\nthird page");
        using var session = new ReaderSession(reader);
        using var navigator = new BookNavigator(reader);
        var reported = new List<(BookNavigationType, bool)>();
        navigator.BookNavigated += (_, e) =>
        {
            reported.Add((e.GetNavigationType(), e.Succeeded()));
            return Task.CompletedTask;
        };

        Assert.Equal(3, session.GetPageCount());
        Assert.True(await navigator.NavigateAsync(BookNavigationType.NextParagraph));
        Assert.Equal(1, reader.GetBookPositionInfo().CurrentPage);
        Assert.True(await navigator.NavigateAsync(BookNavigationType.NextChapter));
        Assert.Equal(2, reader.GetBookPositionInfo().CurrentPage);
        Assert.True(await navigator.NavigateAsync(BookNavigationType.PrevChapter));
        Assert.Equal(0, reader.GetBookPositionInfo().CurrentPage);
        Assert.True(await navigator.NavigateAsync(BookNavigationType.LastPage));
        Assert.Equal(2, reader.GetBookPositionInfo().CurrentPage);
        Assert.False(await navigator.NavigateAsync(BookNavigationType.NextChapter));
        Assert.False(await navigator.NavigateAsync(BookNavigationType.None));

        Assert.Equal([(BookNavigationType.NextParagraph, true), (BookNavigationType.NextChapter, true), (BookNavigationType.PrevChapter, true),
            (BookNavigationType.LastPage, true), (BookNavigationType.NextChapter, false), (BookNavigationType.None, false)], reported);
    }

    [Fact]
    public async Task AnOpenBookMovesByPageAndBackByHeadingUnderTheNamesItsKeysSend()
    {
        var reader = await OpenAsync("# One\nfirst page\f## Two\nsecond page\f# Three\nthird page");
        using var navigator = new BookNavigator(reader);

        // PageDown and PageUp, the web view's page messages and Ctrl+Up send these names.
        Assert.True(await navigator.NavigateAsync(BookNavigationType.NextPage));
        Assert.True(await navigator.NavigateAsync(BookNavigationType.PAGE_NEXT));
        Assert.Equal(2, reader.GetBookPositionInfo().CurrentPage);
        Assert.False(await navigator.NavigateAsync(BookNavigationType.NextPage));
        Assert.True(await navigator.NavigateAsync(BookNavigationType.PreviousPage));
        Assert.Equal(1, reader.GetBookPositionInfo().CurrentPage);
        Assert.True(await navigator.NavigateAsync(BookNavigationType.PreviousHeading));
        Assert.Equal((0, 0u), (reader.GetBookPositionInfo().CurrentPage, reader.GetBookPositionInfo().CurrentHeading));
    }

    public class ModeRecorder : System.Reflection.DispatchProxy
    {
        public readonly List<(ReaderNavigationMode, bool)> Modes = [];
        protected override object? Invoke(System.Reflection.MethodInfo? method, object?[]? args)
        {
            Modes.Add(((ReaderNavigationMode)args![0]!, (bool)args[1]!));
            return true;
        }
    }

    [Fact]
    public async Task TheNavigatorAsksTheReaderToMoveByLineAndByWord()
    {
        var reader = System.Reflection.DispatchProxy.Create<IDolphinReaderService, ModeRecorder>();
        using var navigator = new BookNavigator(reader);
        foreach (var type in new[] { BookNavigationType.NextLine, BookNavigationType.PrevLine, BookNavigationType.NextWord, BookNavigationType.PrevWord })
            Assert.True(await navigator.NavigateAsync(type));
        Assert.Equal([(ReaderNavigationMode.VisualLine, true), (ReaderNavigationMode.VisualLine, false), (ReaderNavigationMode.Word, true),
            (ReaderNavigationMode.Word, false)], ((ModeRecorder)(object)reader).Modes);
    }

    [Fact]
    public async Task ASearchCountsItsResultsAndMovesToTheNextAndPreviousOnes()
    {
        var reader = await OpenAsync("# One\na word\fno match here\f# Two\nanother word");
        using var session = new ReaderSession(reader);

        Assert.False(session.StartSearch("absent"));
        Assert.True(session.StartSearch("WORD"));
        Assert.Equal("WORD", session.LastSearchText());
        Assert.Equal(2, session.GetResultCount());

        Assert.True(session.FindNext());
        Assert.Equal(0, reader.GetBookPositionInfo().CurrentPage);
        Assert.True(session.FindNext());
        Assert.Equal(2, reader.GetBookPositionInfo().CurrentPage);
        Assert.False(session.FindNext());
        Assert.True(session.FindPrevious());
        Assert.Equal(0, reader.GetBookPositionInfo().CurrentPage);
        Assert.False(session.FindPrevious());

        session.ClearSearch();
        Assert.Equal(string.Empty, session.CurrentSearchText());
        // A search cleared starts again from the last result going back.
        Assert.True(session.StartSearch("word"));
        Assert.True(session.FindPrevious());
        Assert.Equal(2, reader.GetBookPositionInfo().CurrentPage);
    }

    [Fact]
    public void NavigationModesAndTimeJumpsMapToTheirMenuIndexes()
    {
        using var catalog = new NavigationModeCatalog();
        var textAndAudio = catalog.GetNavigationModes(FileFormatType.TextAndAudioFormat);
        Assert.Equal(NavigationModeCatalog.PrimaryNavigationModes, textAndAudio);
        Assert.Equal([ReaderNavigationMode.Bookmark, ReaderNavigationMode.Page, ReaderNavigationMode.Heading], catalog.GetNavigationModes(FileFormatType.AudioFormat));

        for (int index = 0; index < textAndAudio.Count; index++)
            Assert.Equal(index, catalog.GetNavigationModeIndex(catalog.GetNavigationModeByIndex(index, FileFormatType.TextAndAudioFormat), FileFormatType.TextAndAudioFormat));
        Assert.Equal(ReaderNavigationMode.Bookmark, catalog.GetNavigationModeByIndex(9, FileFormatType.AudioFormat));
        Assert.Equal(0, catalog.GetNavigationModeIndex(ReaderNavigationMode.Word, FileFormatType.AudioFormat));
        Assert.False(string.IsNullOrEmpty(catalog.GetNavigationModeName(ReaderNavigationMode.Word)));

        Assert.Equal(ReaderNavigationMode.TenSeconds, catalog.GetTimeJumpMode(0));
        Assert.Equal(ReaderNavigationMode.TenMinutes, catalog.GetTimeJumpMode(5));
        Assert.Equal(ReaderNavigationMode.TenMinutes, catalog.GetTimeJumpMode(6));
        Assert.Equal(4, NavigationModeCatalog.GetTimeJumpIndex(ReaderNavigationMode.FiveMinutes));
    }

    [Fact]
    public void APositionCopiesItsKeysAndComparesByBookAndPlace()
    {
        var position = new ReadingPosition(4);
        position.SetBookId("book");
        position.SetPositionKeys([new PositionKey("book", "p1", 10, 25)]);
        position.SetAlternateKeys([new PositionKey("book", "p2", 30, 40)]);
        position.SetReference("chapter.xhtml");

        var copy = new ReadingPosition(position);
        copy.GetPositionKeys().Add(new PositionKey("book", "p3", 50, 60));

        Assert.Equal(("book", 4, -1, "chapter.xhtml"), (copy.GetBookId(), copy.GetPageIndex(), copy.GetSectionIndex(), copy.GetReference()));
        Assert.Equal(new PositionKey("book", "p1", 10, 25), copy.GetPositionKeys()[0]);
        Assert.Equal(15, copy.GetPositionKeys()[0].Length);
        Assert.Single(position.GetPositionKeys());
        Assert.Equal(position.GetAlternateKeys(), copy.GetAlternateKeys());
        Assert.Equal(position, copy);
        copy.SetItemIndex(2);
        Assert.NotEqual(position, copy);
    }

    [Fact]
    public void APageReadsAsPlainTextWhoseKeysLeadToTheirElements()
    {
        using var page = new HtmlDocumentWrapper();
        page.Load("<html><body><h1 id=\"h\">Title</h1><p id=\"p1\">First words.</p><p><a id=\"r\" download=\"a.txt\" href=\"data:text/plain;base64,aGk=\">file</a></p></body></html>");

        Assert.Equal("Title\nFirst words.\nfile\n", page.outputBuilder.ToString());
        PositionKey key = page.parser.GetKeyAt(8);
        Assert.Equal(("p1", 6, 18), (key.GetId(), key.GetStart(), key.GetEnd()));
        Assert.Equal(new Range(6, 18), page.FindRange("p1"));
        Assert.Null(page.FindRange("missing"));

        Assert.Contains("getElementById(\"p1\")", page.BuildHighlightScript("p1"));
        Assert.Equal("p1", page.GetCurrentKey().GetId());
        Assert.Equal(string.Empty, page.BuildHighlightScript("missing"));

        var report = Assert.IsType<StatusReport>(page.parser.GetReport(20));
        Assert.Equal(("data:text/plain;base64,aGk=", "a.txt"), (report.notes, report.GetFileName()));

        page.Clear();
        Assert.Null(page.parser.GetKeyAt(8));
    }

    [Fact]
    public async Task ImportedBooksAreListedByTitleAndADeletedOneIsGoneWithItsFile()
    {
        var bookshelf = await ImportAsync(("Whales.txt", "call me"), ("Ahab.txt", "the captain"));

        // As BookshelfViewModel.LoadBooks lists them, then BookListItem.DeleteAsync deletes one.
        List<Book> books = await bookshelf.GetBooksAsync();
        books.Sort((x, y) => x.Title.CompareTo(y.Title));
        Assert.Equal(["Ahab", "Whales"], books.Select(book => book.Title));
        Book ahab = books[0];
        await bookshelf.DeleteBookAsync(ahab).WaitAsync(Wait);
        ahab.LocationsList.ForEach(location => LinkLauncher.Remove(location.Url, ahab.Id));

        Assert.Equal(["Whales"], (await bookshelf.GetBooksAsync()).Select(book => book.Title));
        Assert.All(ahab.LocationsList, location => Assert.False(File.Exists(location.Url)));
    }

    [Fact]
    public async Task TheMagazineListsAnswerEmptyWithNoMagazineHeld()
    {
        var bookshelf = await ImportAsync();

        // As MagazineListViewModel and MagazineListViewModel2 ask for their magazines.
        Assert.Empty(await bookshelf.GetSubscribedMagazinesAsync().WaitAsync(Wait));
        Assert.Empty(await bookshelf.GetAllMagazinesAsync("provider", string.Empty).WaitAsync(Wait));
    }

    [Fact]
    public async Task ADownloadThatCannotReachItsProviderFailsWithTheMessageTheDownloadDialogShows()
    {
        var bookshelf = await ImportAsync(("book.txt", "text"));
        Book book = Assert.Single(await bookshelf.GetBooksAsync());
        using var downloads = new ViewModelContext(bookshelf);

        var failure = await Assert.ThrowsAsync<DolphinDownloadBookFailedException>(() => downloads.HandleDownload(book.Handle.Id, "text/plain", true, false).WaitAsync(Wait));
        Assert.False(string.IsNullOrEmpty(failure.DolphinMessage));
    }
}

[CollectionDefinition(nameof(ReaderTests), DisableParallelization = true)]
public class ReaderCollection;
