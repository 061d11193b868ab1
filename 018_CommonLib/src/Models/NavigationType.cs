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
        INITIAL
    }
}
