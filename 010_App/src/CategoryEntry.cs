using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

public sealed partial class CategoryEntry
{
    private string _title;
    private string _providerId;
    private Category _category;
    private int _type;
    private string _requestId;

    /// <summary>
    /// requestId defaults to empty. Callers in these view models pass type 1 and an empty request
    /// id.
    /// </summary>
    public CategoryEntry(string title, string providerId, Category category, int type, string requestId = "")
    {
        _title = title;
        _providerId = providerId;
        _category = category;
        _type = type;
        _requestId = requestId;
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

    public int Type => _type;

    public string RequestId => _requestId;

    /// <summary>
    /// The provider the books and magazines are asked from.
    /// </summary>
    public string GetCategoryId() => _providerId;

    public string GetFilterUrl() => _providerId;

    /// <summary>
    /// The text the books are searched for; empty when the category is browsed.
    /// </summary>
    public string GetPageSize() => _requestId;

    /// <summary>
    /// The page of books shown, from 1; the entry is built on page 1.
    /// </summary>
    public int GetPageIndex() => _type;

    public void SetPageIndex(int pageIndex) => _type = pageIndex;

    /// <summary>
    /// The page shown: the pages after it are further on, the others back.
    /// </summary>
    public int MaxCount() => _type;
}
