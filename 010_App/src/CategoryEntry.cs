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
}
