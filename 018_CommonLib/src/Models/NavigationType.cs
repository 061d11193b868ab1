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
        /// <summary>
        /// A navigation whose new view is laid over the previous one instead of replacing it.
        /// </summary>
        Boot,
        /// <summary>
        /// A screen opened from the current one: handled as NEW, so the current screen is kept to go back to.
        /// </summary>
        Child = NEW
    }
}
