namespace App.Shell;

/// <summary>
/// The direction in which a search last ran off the end of the document, or Neither.
/// </summary>
public enum SearchWrapState
{
    Neither,
    Forward,
    Backward
}
