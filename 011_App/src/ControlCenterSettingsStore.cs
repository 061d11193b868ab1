/*
 * Implements IUpdateSettings by reading and writing properties on the shared default Settings
 * instance, with no caching of its own. Each setter assigns a value and saves straight away, so
 * every change is persisted on its own. The injected IUpdateSettingsService is only stored, handed
 * back by GetSettingsService, and upgraded at the end of UpgradeSettingsAfterUpdate. An update is
 * handled in a fixed order: Settings is upgraded, the IsUpdate flag is cleared and saved, and only
 * then is the service upgraded.
 */
using Zaltaria.NLogger;
using System;
using UpdateLib.Services.Interfaces;
using ControlCenter.Properties;

#nullable enable

/// <summary>
/// Stores update settings in application Settings. The keyboard layout id is kept in the
/// BrailleReferenceTableId setting, so change both sides together.
/// </summary>
internal sealed class ControlCenterSettingsStore : IUpdateSettings
{
	/// <summary>
	/// Set once in the constructor and never replaced. Both GetSettingsService and
	/// UpgradeSettingsAfterUpdate use this same instance.
	/// </summary>
	private readonly IUpdateSettingsService updateSettingsService;

	public ControlCenterSettingsStore(IUpdateSettingsService settingsService)
	{
		updateSettingsService = settingsService;
	}

	public IUpdateSettingsService GetSettingsService()
	{
		return updateSettingsService;
	}

	public DateTime GetNextUpdateNotificationDate()
	{
		return Settings.GetDefaultInstance().NextUpdateNotificationDate;
	}

	public void SetNextUpdateNotificationDate(DateTime value)
	{
		// Save follows every assignment, so each call persists one value. Setting several values
		// in a row means one Save per value.
		Settings.GetDefaultInstance().NextUpdateNotificationDate = value;
		Settings.GetDefaultInstance().Save();
	}

	public DateTime GetLastCrashReport()
	{
		return Settings.GetDefaultInstance().LastCrashReport;
	}

	public void SetLastCrashReport(DateTime value)
	{
		Settings.GetDefaultInstance().LastCrashReport = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetAutoCrashReportEnabled()
	{
		return Settings.GetDefaultInstance().IsAutoCrashReportEnabled;
	}

	public void SetAutoCrashReportEnabled(bool value)
	{
		Settings.GetDefaultInstance().IsAutoCrashReportEnabled = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetAutoUpdatesEnabled()
	{
		return Settings.GetDefaultInstance().IsAutoUpdatesEnabled;
	}

	public void SetAutoUpdatesEnabled(bool value)
	{
		Settings.GetDefaultInstance().IsAutoUpdatesEnabled = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetIsUpdate()
	{
		// The same IsUpdate flag that UpgradeSettingsAfterUpdate checks and clears.
		return Settings.GetDefaultInstance().IsUpdate;
	}

	public void SetIsUpdate(bool value)
	{
		Settings.GetDefaultInstance().IsUpdate = value;
		Settings.GetDefaultInstance().Save();
	}

	public int GetKeyboardLayoutId()
	{
		return Settings.GetDefaultInstance().BrailleReferenceTableId;
	}

	public void SetKeyboardLayoutId(int value)
	{
		Settings.GetDefaultInstance().BrailleReferenceTableId = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetControlCenterUpdate()
	{
		return Settings.GetDefaultInstance().IsControlCenterUpdate;
	}

	public void SetControlCenterUpdate(bool value)
	{
		Settings.GetDefaultInstance().IsControlCenterUpdate = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetModifierKeysDisabled()
	{
		return Settings.GetDefaultInstance().IsModifierKeysDisabled;
	}

	public void SetModifierKeysDisabled(bool value)
	{
		Settings.GetDefaultInstance().IsModifierKeysDisabled = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetTelteVexLaunchOnStartUp()
	{
		return Settings.GetDefaultInstance().IsTelteVexLaunchOnStartUp;
	}

	public void SetTelteVexLaunchOnStartUp(bool value)
	{
		Settings.GetDefaultInstance().IsTelteVexLaunchOnStartUp = value;
		Settings.GetDefaultInstance().Save();
	}

	/// <summary>
	/// Does nothing unless IsUpdate is true, so it can be called on every start. The flag is saved
	/// as false before the service upgrade runs. If updateSettingsService.Upgrade throws, the next
	/// call therefore skips both upgrades.
	/// </summary>
	public void UpgradeSettingsAfterUpdate()
	{
		if (Settings.GetDefaultInstance().IsUpdate)
		{
			Settings.GetDefaultInstance().Upgrade();
			// The flag is cleared after Upgrade, so it ends false whatever value Upgrade leaves in
			// it.
			Settings.GetDefaultInstance().IsUpdate = false;
			Settings.GetDefaultInstance().Save();
			updateSettingsService.Upgrade();
		}
	}
}
