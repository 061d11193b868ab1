namespace UpdateLib.Services.Interfaces
{
    /// <summary>
    /// The launcher program's (TelteVex) desktop shortcut and start with Windows.
    /// </summary>
    public interface ITelteVexPreferencesService
    {
        void CreateDesktopShortcut();

        bool IsTelteVexLaunchOnStartUp();

        /// <summary>
        /// False when the setting could not be written.
        /// </summary>
        bool SetStartupLaunchTelteVex(bool enabled);
    }
}
