/// <summary>
/// Holds private paging fields and a query text that starts empty.
/// </summary>
public sealed class SearchOptions
{
    private int _pageIndex;
    private int _pageSize;
    private int _totalCount;
    private string _query = string.Empty;
}
