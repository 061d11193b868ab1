internal static partial class ProcessWindowHelper
{
    /// <summary>
    /// Whether another copy of the program runs, and whether it shows a window.
    /// </summary>
    public enum InstanceStatus
    {
        NotRunning,
        RunningWithWindow,
        RunningWithoutWindow
    }
}
