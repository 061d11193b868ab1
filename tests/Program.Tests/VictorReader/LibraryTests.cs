extern alias VictorReader;

using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

using CategoryEntry = VictorReader::CategoryEntry;
using ElementPredicateCache = VictorReader::ElementPredicateCache;
using PageMenuItemViewModel = VictorReader::PageMenuItemViewModel;
using ReaderUiStrings = VictorReader::App.Bookshelf.UiStrings;

namespace Program.Tests.VictorReader;

public sealed class LibraryTests
{
    [Fact]
    public void ABookListPagesOnFromItsFirstPageAndBackToTheCategories()
    {
        var category = new Category("Novels", "novels", null, null);
        // As BookSelectionViewModel's page entries are built on the entry a category opens with.
        var entry = new CategoryEntry("Novels", "provider", category, 1, string.Empty);
        var back = new PageMenuItemViewModel(entry, entry.GetPageIndex() - 1);
        var next = new PageMenuItemViewModel(entry, entry.GetPageIndex() + 1);

        Assert.Equal((0, ReaderUiStrings.CommonEmptyText()), (back.pageIndex, back.Title.DisplayString));
        Assert.Equal((2, ReaderUiStrings.CommonFullText()), (next.pageIndex, next.Title.DisplayString));
        Assert.Equal(("provider", "provider", string.Empty), (entry.GetProviderId(), entry.GetFilterUrl(), entry.GetSearchText()));
        Assert.Same(category, entry.BookshelfSetting);

        entry.SetPageIndex(next.pageIndex);
        Assert.Equal(2, entry.GetPageIndex());
        Assert.Equal(ReaderUiStrings.CommonEmptyText(), new PageMenuItemViewModel(entry, entry.GetPageIndex() - 1).Title.DisplayString);

        var search = new CategoryEntry("whale", "provider", category, 1, "whale");
        Assert.Equal("whale", search.GetSearchText());
    }

    [Fact]
    public void ABooksAddressGivesItsFileNameMediaTypeAndFormat()
    {
        string fileName = ElementPredicateCache.GetFileName("https://provider.invalid/library/Moby%20Dick.epub?token=1");

        Assert.Equal("Moby Dick.epub", fileName);
        Assert.Equal("application/epub+zip", ElementPredicateCache.GetMimeType(fileName));
        Assert.Equal(FileFormatType.Epub, ElementPredicateCache.GetFileFormat(ElementPredicateCache.GetMimeType(fileName)));
        Assert.Equal("notes.txt", ElementPredicateCache.GetFileName("books/notes.txt?x=1"));
        Assert.Equal(FileFormatType.Text, ElementPredicateCache.GetFileFormat(ElementPredicateCache.GetMimeType("NOTES.TXT")));
        Assert.Equal("application/octet-stream", ElementPredicateCache.GetMimeType("archive.xyz"));
        Assert.Equal(FileFormatType.Undefined, ElementPredicateCache.GetFileFormat("application/octet-stream"));
    }
}
