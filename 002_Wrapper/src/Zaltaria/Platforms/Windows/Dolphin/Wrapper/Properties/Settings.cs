using System.Collections.Specialized;
using System.Configuration;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Properties
{
    /// <summary>
    /// The wrapper's user settings: the default and the download file formats, and the favourite free providers.
    /// They are kept per user and written by Save.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultFileFormat
        {
            get => (string)this[nameof(DefaultFileFormat)];
            set => this[nameof(DefaultFileFormat)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DownloadFileFormat
        {
            get => (string)this[nameof(DownloadFileFormat)];
            set => this[nameof(DownloadFileFormat)] = value;
        }

        [UserScopedSetting]
        public StringCollection FreeProviderIdFavorites
        {
            get => (StringCollection)this[nameof(FreeProviderIdFavorites)];
            set => this[nameof(FreeProviderIdFavorites)] = value;
        }
    }
}
