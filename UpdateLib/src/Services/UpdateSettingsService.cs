using UpdateLib.Services.Interfaces;
using Settings = UpdateLib.Properties.Settings;

namespace UpdateLib.Services
{
    /// <summary>
    /// The update settings, saved as each one is set.
    /// </summary>
    internal sealed class UpdateSettingsService : IUpdateSettingsService
    {
        public bool ControlCenterUpdateTriggeredByAutoUpdate => Settings.Default.ControlCenterUpdateTriggeredByAutoUpdate;

        public string MicrosoftAccountEmail
        {
            get => Settings.Default.MicrosoftAccountEmail;
            set
            {
                Settings.Default.MicrosoftAccountEmail = value;
                Settings.Default.Save();
            }
        }

        public DateTime NextAutoUpdateRunningApplicationPromptDate
        {
            get => Settings.Default.NextAutoUpdateRunningApplicationPromptDate;
            set
            {
                Settings.Default.NextAutoUpdateRunningApplicationPromptDate = value;
                Settings.Default.Save();
            }
        }

        public void Upgrade() => Settings.Default.Upgrade();
    }
}
