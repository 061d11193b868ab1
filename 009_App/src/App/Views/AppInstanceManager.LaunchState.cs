namespace App.Views;

public static partial class AppInstanceManager
{
    /// <summary>
    /// RunningInBackground is 0, so default(LaunchState) is not NotRunning.
    /// </summary>
    public enum LaunchState
    {
        RunningInBackground,
        MainWindowOpened,
        NotRunning
    }
}
