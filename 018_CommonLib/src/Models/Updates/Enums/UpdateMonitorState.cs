/*
 * States an update's progress can report, numbered 0 to 7 in declared order.
 */
namespace CommonLib.Models.Updates.Enums
{
    public enum UpdateMonitorState
    {
        Downloading,
        Installing,
        Uninstalling,
        UpdateCompleted,
        InstallingWithProgress,
        Downloaded,
        Processing,
        Restarting
    }
}
