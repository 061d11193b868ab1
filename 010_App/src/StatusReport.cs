/// <summary>
/// Copies the given position. ToString appends notes, which start empty, and crg().Count.
/// </summary>
public sealed class StatusReport : ReadingPosition
{
    public string notes = string.Empty;

    public StatusReport(ReadingPosition position) : base(position)
    {
    }

    public override string ToString()
    {
        return $"{StringDecoder.bfz(21299654)}{crj()}{StringDecoder.bfz(21299662)}{crh()}{StringDecoder.bfz(21299701)}{crm()}{StringDecoder.bfz(21299683)}{pf()}{StringDecoder.bfz(21299662)}{crg().Count}{StringDecoder.bfz(21299587)}{notes}";
    }
}
