/// <summary>
/// Copies the given position. ToString appends notes, which start empty, and GetPositionKeys().Count.
/// </summary>
public sealed class StatusReport : ReadingPosition
{
    public string notes = string.Empty;

    public StatusReport(ReadingPosition position) : base(position)
    {
    }

    public override string ToString()
    {
        return $"{StringDecoder.bfz(21299654)}{GetPageIndex()}{StringDecoder.bfz(21299662)}{GetSectionIndex()}{StringDecoder.bfz(21299701)}{GetItemIndex()}{StringDecoder.bfz(21299683)}{GetBookId()}{StringDecoder.bfz(21299662)}{GetPositionKeys().Count}{StringDecoder.bfz(21299587)}{notes}";
    }

    public int crj() => GetPageIndex();

    public int crh() => GetSectionIndex();

    public int crm() => GetItemIndex();

    public string pf() => GetBookId();

    public global::System.Collections.Generic.List<PositionKey> crg() => GetPositionKeys();

    /// <summary>
    /// The name the embedded resource is saved under: the last part of its reference.
    /// </summary>
    public string GetFileName() => global::System.IO.Path.GetFileName(GetReference());
}
