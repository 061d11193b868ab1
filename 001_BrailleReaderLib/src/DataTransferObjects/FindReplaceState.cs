namespace BrailleReaderLib.DataTransferObjects;

/// <summary>
/// The mode the find/replace dialog opens in; it decides which fields and buttons it shows.
/// </summary>
public enum FindReplaceState
{
    EmptyReplace,
    SelectionReplace,
    Find,
    CollapsedFind,
    Replace,
    CollapsedReplace,
    FindOnly,
    FindNextOrFindPrevious
}
