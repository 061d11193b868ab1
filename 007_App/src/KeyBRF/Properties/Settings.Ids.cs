using System.Configuration;

namespace KeyBRF.Properties;

internal sealed partial class Settings
{
	/// <summary>
	/// The accessors read and write under hidden ids: each id is registered as a copy of the
	/// setting whose accessor reads it (type, default and provider come with the copy).
	/// </summary>
	public Settings()
	{
		Properties.Add(new SettingsProperty(Properties[nameof(ConfirmDelete)]) { Name = StringDecoder.GetString(-1811930412) });
		Properties.Add(new SettingsProperty(Properties[nameof(PreferredTranslatorId)]) { Name = StringDecoder.GetString(-1811930440) });
		Properties.Add(new SettingsProperty(Properties[nameof(PreferredEncoding)]) { Name = StringDecoder.GetString(-1811930492) });
		Properties.Add(new SettingsProperty(Properties[nameof(IsUpdate)]) { Name = StringDecoder.GetString(-1811930516) });
		Properties.Add(new SettingsProperty(Properties[nameof(LastUsedDirectory)]) { Name = StringDecoder.GetString(-1811930499) });
	}
}
