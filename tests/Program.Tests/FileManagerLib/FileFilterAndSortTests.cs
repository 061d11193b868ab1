using FileManagerLib.Helpers;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;

namespace Program.Tests.FileManagerLib;

public class FileFilterAndSortTests
{
    [Fact]
    public void FilterStringGivesItsNameExtensionsAndPattern()
    {
        var text = new FileFilterItem("Text files|*.txt;*.md");
        Assert.Equal("Text files", text.Display);
        Assert.Equal(["txt", "md"], text.Extensions);
        Assert.Matches(text.SearchPattern, "notes.md");
        Assert.DoesNotMatch(text.SearchPattern, "notes.mdx");

        var all = new FileFilterItem("All files|*.*");
        Assert.Matches(all.SearchPattern, "photo.jpeg");

        var single = new FileFilterItem("Read me|readme.txt");
        Assert.Matches(single.SearchPattern, "my readme.txt");
        Assert.DoesNotMatch(single.SearchPattern, "readme_txt");

        Assert.Throws<IndexOutOfRangeException>(() => new FileFilterItem("no patterns"));
    }

    [Fact]
    public void SortChoiceIsKeptPerKindAndReadBack()
    {
        Assert.Equal(typeof(SortCategory), SortPropertyHelper.GetSortPropertyType(SortCategory.Name));
        Assert.Equal(typeof(SortOrder), SortPropertyHelper.GetSortPropertyType(SortOrder.Descending));
        Assert.Null(SortPropertyHelper.GetSortPropertyType("Name"));

        SortPropertyHelper.SetSortProperty(SortCategory.DateModified);
        SortPropertyHelper.SetSortProperty(SortOrder.Descending);

        Assert.True(SortPropertyHelper.IsSortPropertySelected(SortCategory.DateModified));
        Assert.False(SortPropertyHelper.IsSortPropertySelected(SortCategory.Name));
        Assert.True(SortPropertyHelper.IsSortPropertySelected(SortOrder.Descending));
        Assert.False(SortPropertyHelper.IsSortPropertySelected(SortOrder.Ascending));
        Assert.False(SortPropertyHelper.IsSortPropertySelected("Name"));
    }
}
