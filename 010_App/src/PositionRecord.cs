public sealed class PositionRecord
{
    private string _location;

    private int? _page;

    private string _progress;

    public PositionRecord(string location, int? page, double progress)
    {
        _location = location;
        _page = page;
        // Progress is stored as text formatted with the current culture, not kept as a double.
        _progress = progress.ToString(StringDecoder.Decode(21304111));
    }

    public string Book => _location;

    public int? DocumentPage => _page;

    public string Position => _progress;
}
