using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

public sealed partial class CategoryEntry
{
    private string _title;
    private string _providerId;
    private Category _category;
    private int _pageIndex;
    private string _searchText;

    /// <summary>
    /// searchText defaults to empty. Callers in these view models pass page 1 and an empty search
    /// text.
    /// </summary>
    public CategoryEntry(string title, string providerId, Category category, int pageIndex, string searchText = "")
    {
        _title = title;
        _providerId = providerId;
        _category = category;
        _pageIndex = pageIndex;
        _searchText = searchText;
    }

    public string Title
    {
        get => _title;
        set => _title = value;
    }

    /// <summary>
    /// Null fields interpolate as empty text, so ToString never throws on them.
    /// </summary>
    public override string ToString()
    {
        return $"{StringDecoder.Decode(21304283)}{Title}{StringDecoder.Decode(21304308)}{ProviderId}{StringDecoder.Decode(21304296)}{Category}{StringDecoder.Decode(21304222)}{Type}{StringDecoder.Decode(21304200)}{RequestId}";
    }

    public string ProviderId => _providerId;

    public Category Category => _category;

    /// <summary>
    /// The category whose magazines the magazine list shows.
    /// </summary>
    public Category BookshelfSetting => _category;

    public int Type => _pageIndex;

    public string RequestId => _searchText;

    /// <summary>
    /// The provider the books and magazines are asked from.
    /// </summary>
    public string GetProviderId() => _providerId;

    public string GetFilterUrl() => _providerId;

    /// <summary>
    /// The text the books are searched for; empty when the category is browsed.
    /// </summary>
    public string GetSearchText() => _searchText;

    /// <summary>
    /// The page of books shown, from 1; the entry is built on page 1.
    /// </summary>
    public int GetPageIndex() => _pageIndex;

    public void SetPageIndex(int pageIndex) => _pageIndex = pageIndex;

    /// <summary>
    /// The page shown: the pages after it are further on, the others back.
    /// </summary>
    public int MaxCount() => _pageIndex;
}
