/// <summary>
/// A mutable pair of selected and expanded flags that Reset clears to false.
/// </summary>
public sealed class SelectionState
{
    public bool IsSelected;
    public bool IsExpanded;

    public void Reset()
    {
        IsSelected = false;
        IsExpanded = false;
    }
}
