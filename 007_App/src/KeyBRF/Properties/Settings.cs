using System.Configuration;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace KeyBRF.Properties;

/// <summary>
/// Manages persistent application settings for KeyBRF.
/// Provides wrapper around .NET's SettingsBase with strongly-typed property accessors.
/// </summary>
[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
internal sealed partial class Settings : ApplicationSettingsBase
{
	
	private static Settings defaultInstance = (Settings)(Settings.Synchronized(new Settings()));
	
	/// <summary>
	/// Gets the singleton settings instance.
	/// Provides thread-safe access to application settings via static method.
	/// </summary>
	public static Settings GetInstance()
	{
		return defaultInstance;
	}
	
	/// <summary>
	/// Whether to ask for confirmation before deleting.
	/// Default: True. Persisted across sessions.
	/// </summary>
	[UserScopedSetting()]
	[DebuggerNonUserCode()]
	[DefaultSettingValue("True")]
	public bool ConfirmDelete
	{
		get
		{
			return ((bool)(this[StringDecoder.GetString(-1811930412)]));
		}
		set
		{
			this[StringDecoder.GetString(-1811930412)] = value;
		}
	}
	
	/// <summary>
	/// Preferred braille translation method identifier.
	/// Default: "English US Duxbury grade 2". Persisted across sessions.
	/// </summary>
	[UserScopedSetting()]
	[DebuggerNonUserCode()]
	[DefaultSettingValue("English US Duxbury grade 2")]
	public string PreferredTranslatorId
	{
		get
		{
			return ((string)(this[StringDecoder.GetString(-1811930440)]));
		}
		set
		{
			this[StringDecoder.GetString(-1811930440)] = value;
		}
	}

	/// <summary>
	/// Default text encoding for import/export operations.
	/// Default: "utf-8". Persisted across sessions.
	/// </summary>
	[UserScopedSetting()]
	[DebuggerNonUserCode()]
	[DefaultSettingValue("utf-8")]
	public string PreferredEncoding
	{
		get
		{
			return ((string)(this[StringDecoder.GetString(-1811930492)]));
		}
		set
		{
			this[StringDecoder.GetString(-1811930492)] = value;
		}
	}
	
	/// <summary>
	/// Whether updates are enabled.
	/// Default: True. Persisted across sessions.
	/// </summary>
	[UserScopedSetting()]
	[DebuggerNonUserCode()]
	[DefaultSettingValue("True")]
	public bool IsUpdate
	{
		get
		{
			return ((bool)(this[StringDecoder.GetString(-1811930516)]));
		}
		set
		{
			this[StringDecoder.GetString(-1811930516)] = value;
		}
	}

	/// <summary>
	/// Last used directory.
	/// Empty string indicates no directory has been used yet. Persisted across sessions.
	/// </summary>
	[UserScopedSetting()]
	[DebuggerNonUserCode()]
	[DefaultSettingValue("")]
	public string LastUsedDirectory
	{
		get
		{
			return ((string)(this[StringDecoder.GetString(-1811930499)]));
		}
		set
		{
			this[StringDecoder.GetString(-1811930499)] = value;
		}
	}
}
