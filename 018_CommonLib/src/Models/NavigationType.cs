namespace CommonLib.Models
{
    /// <summary>
    /// NEW is the default navType of INavigationService.NavigateTo.
    /// </summary>
    public enum NavigationType
    {
        BACKWARD,
        FORWARD,
        BACKWARD_INDEXED,
        NEW,
        INITIAL,
        // The editor's navigations show a new screen.
        Back = NEW,
        OpenFileFromExistingInstance = NEW,
        OverrideTargetPortionsAccordingToTargetFunctionalities = NEW
    }
}
