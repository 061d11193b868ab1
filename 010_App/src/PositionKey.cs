public sealed partial class PositionKey
{
    private string bookId = string.Empty;

    private string itemId = string.Empty;

    private int start = -1;

    private int end = -1;

    /// <summary>
    /// A call with no arguments binds here rather than to the all-default overload, so the field
    /// initializers stand and the property setters are not run.
    /// </summary>
    public PositionKey()
    {
    }

    public PositionKey(string bookId = "", string itemId = "", int start = -1, int end = -1)
    {
        BookId = bookId;
        ItemId = itemId;
        Start = start;
        End = end;
    }

    public override string ToString()
    {
        return $"{StringDecoder.Decode(21315337)}{ItemId}{StringDecoder.Decode(21315377)}{End}{StringDecoder.Decode(21315364)}{Start}{StringDecoder.Decode(21299662)}{Length}{StringDecoder.Decode(21315545)}{BookId}";
    }

    public override bool Equals(object obj)
    {
        PositionKey other = obj as PositionKey;
        // Equality uses only BookId, ItemId, Start and End, so Length never affects it; keep this
        // field list identical to the one in GetHashCode.
        return other != null && BookId == other.BookId && ItemId == other.ItemId && Start == other.Start && End == other.End;
    }

    public override int GetHashCode()
    {
        // Must combine exactly the fields Equals compares, or equal keys land in different hash
        // buckets and dictionary lookups miss.
        return global::System.HashCode.Combine<string, string, int, int>(BookId, ItemId, Start, End);
    }

    public string BookId { get => bookId; set => bookId = value; }

    public string ItemId { get => itemId; set => itemId = value; }

    public int Start { get => start; set => start = value; }

    public int End { get => end; set => end = value; }

    public int Length => End - Start;

    public string GetId() => ItemId;

    public int GetStart() => Start;

    public int GetEnd() => End;

    public string GetText() => ToString();
}
