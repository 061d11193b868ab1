namespace ControlCenter.Properties
{
    /// <summary>
    /// The control center's user settings. IsUpdate starts true, so the first start after an
    /// update carries the earlier version's settings over.
    /// </summary>
    public sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings GetDefaultInstance() => DefaultInstance;

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("2000-01-01")]
        public DateTime NextUpdateNotificationDate
        {
            get => (DateTime)this[nameof(NextUpdateNotificationDate)];
            set => this[nameof(NextUpdateNotificationDate)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("2000-01-01")]
        public DateTime LastCrashReport
        {
            get => (DateTime)this[nameof(LastCrashReport)];
            set => this[nameof(LastCrashReport)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool IsAutoCrashReportEnabled
        {
            get => (bool)this[nameof(IsAutoCrashReportEnabled)];
            set => this[nameof(IsAutoCrashReportEnabled)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool IsAutoUpdatesEnabled
        {
            get => (bool)this[nameof(IsAutoUpdatesEnabled)];
            set => this[nameof(IsAutoUpdatesEnabled)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("True")]
        public bool IsUpdate
        {
            get => (bool)this[nameof(IsUpdate)];
            set => this[nameof(IsUpdate)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool IsControlCenterUpdate
        {
            get => (bool)this[nameof(IsControlCenterUpdate)];
            set => this[nameof(IsControlCenterUpdate)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool IsModifierKeysDisabled
        {
            get => (bool)this[nameof(IsModifierKeysDisabled)];
            set => this[nameof(IsModifierKeysDisabled)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("False")]
        public bool IsTelteVexLaunchOnStartUp
        {
            get => (bool)this[nameof(IsTelteVexLaunchOnStartUp)];
            set => this[nameof(IsTelteVexLaunchOnStartUp)] = value;
        }

        [System.Configuration.UserScopedSetting]
        [System.Configuration.DefaultSettingValue("0")]
        public int BrailleReferenceTableId
        {
            get => (int)this[nameof(BrailleReferenceTableId)];
            set => this[nameof(BrailleReferenceTableId)] = value;
        }
    }
}
