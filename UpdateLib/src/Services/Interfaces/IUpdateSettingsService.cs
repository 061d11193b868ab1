namespace UpdateLib.Services.Interfaces
{
    public interface IUpdateSettingsService
    {
        bool ControlCenterUpdateTriggeredByAutoUpdate { get; }

        string MicrosoftAccountEmail { get; set; }

        DateTime NextAutoUpdateRunningApplicationPromptDate { get; set; }

        /// <summary>
        /// Carries the settings of the previous version over after an update.
        /// </summary>
        void Upgrade();
    }
}
