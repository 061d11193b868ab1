public interface IConfigReader
{
    string GetProcessName();
    string GetOfficeApplication();
    string GetPath();
    string GetDisplayName();
    bool IsInstalled();
    bool IsEnabled();
    bool IsApplicationRunning();
    /// <summary>
    /// SetEnabled reports only a bool, not which step failed.
    /// </summary>
    bool SetEnabled(bool enabled);
    void KillApplication();
}
