using System.Configuration;

namespace VictorReader.Properties;

public sealed partial class Settings
{
    /// <summary>
    /// The accessors read each setting under its hidden id: each id is registered as a copy of the
    /// setting it stands for (type, default and provider come with the copy).
    /// </summary>
    public Settings()
    {
        Properties.Add(new SettingsProperty(Properties[nameof(AudioSpeed)]) { Name = StringDecoder.bfz(21315583) });
        Properties.Add(new SettingsProperty(Properties[nameof(NavigationMode)]) { Name = StringDecoder.bfz(21315566) });
        Properties.Add(new SettingsProperty(Properties[nameof(TimeJumpSelection)]) { Name = StringDecoder.bfz(21315457) });
        Properties.Add(new SettingsProperty(Properties[nameof(AudioNavigationMode)]) { Name = StringDecoder.bfz(21315513) });
        Properties.Add(new SettingsProperty(Properties[nameof(IsUpdate)]) { Name = StringDecoder.bfz(21314647) });
        Properties.Add(new SettingsProperty(Properties[nameof(DefaultFileFormat)]) { Name = StringDecoder.bfz(21314624) });
        Properties.Add(new SettingsProperty(Properties[nameof(FreeProviderIdFavorites)]) { Name = StringDecoder.bfz(21314680) });
        Properties.Add(new SettingsProperty(Properties[nameof(LastUsedDirectory)]) { Name = StringDecoder.bfz(21314586) });
    }
}
