/// <summary>
/// A reading position with a text shown for it
/// </summary>
public sealed class DetailItem : ReadingPosition
{
    /// <summary>
    /// Starts empty rather than null until a text is assigned.
    /// </summary>
    public string Text = string.Empty;

    public DetailItem(ReadingPosition source) : base(source)
    {
    }
}
