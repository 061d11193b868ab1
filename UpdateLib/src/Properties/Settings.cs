namespace UpdateLib.Properties
{
    /// <summary>
    /// The update library's user settings. AppcastUrl is the update feed (stubs/UpdateFeed served on
    /// this machine stands in for the update server); DataFolder, when empty, is UpdateLib under the
    /// local application data.
    /// </summary>
    public sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("http://localhost:8731/appcast.json")]
        public string AppcastUrl
        {
            get => (string)this[nameof(AppcastUrl)];
            set => this[nameof(AppcastUrl)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string DataFolder
        {
            get => (string)this[nameof(DataFolder)];
            set => this[nameof(DataFolder)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("")]
        public string MicrosoftAccountEmail
        {
            get => (string)this[nameof(MicrosoftAccountEmail)];
            set => this[nameof(MicrosoftAccountEmail)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool ControlCenterUpdateTriggeredByAutoUpdate
        {
            get => (bool)this[nameof(ControlCenterUpdateTriggeredByAutoUpdate)];
            set => this[nameof(ControlCenterUpdateTriggeredByAutoUpdate)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("2000-01-01")]
        public DateTime NextAutoUpdateRunningApplicationPromptDate
        {
            get => (DateTime)this[nameof(NextAutoUpdateRunningApplicationPromptDate)];
            set => this[nameof(NextAutoUpdateRunningApplicationPromptDate)] = value;
        }
    }
}
