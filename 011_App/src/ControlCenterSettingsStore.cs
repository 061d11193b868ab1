using Zaltaria.NLogger;
using System;
using UpdateLib.Services.Interfaces;
using ControlCenter.Properties;

#nullable enable

/// <summary>
/// Stores update settings in application Settings. Several getters read properties whose names
/// differ from the getter, so change both sides together.
/// </summary>
internal sealed class ControlCenterSettingsStore : IUpdateSettings
{
	private readonly IUpdateSettingsService updateSettingsService;

	public ControlCenterSettingsStore(IUpdateSettingsService settingsService)
	{
		updateSettingsService = settingsService;
	}

	public IUpdateSettingsService GetSettingsService()
	{
		return updateSettingsService;
	}

	public DateTime GetLastCheck()
	{
		return Settings.GetDefaultInstance().NextUpdateNotificationDate;
	}

	public void SetLastCheck(DateTime value)
	{
		// Every setter saves immediately, so each change is persisted on its own.
		Settings.GetDefaultInstance().NextUpdateNotificationDate = value;
		Settings.GetDefaultInstance().Save();
	}

	public DateTime GetNextCheck()
	{
		return Settings.GetDefaultInstance().LastCrashReport;
	}

	public void SetNextCheck(DateTime value)
	{
		Settings.GetDefaultInstance().LastCrashReport = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetAutoUpdate()
	{
		return Settings.GetDefaultInstance().IsAutoCrashReportEnabled;
	}

	public void SetAutoUpdate(bool value)
	{
		Settings.GetDefaultInstance().IsAutoCrashReportEnabled = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetNotify()
	{
		return Settings.GetDefaultInstance().IsAutoUpdatesEnabled;
	}

	public void SetNotify(bool value)
	{
		Settings.GetDefaultInstance().IsAutoUpdatesEnabled = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetPrerelease()
	{
		// The same IsUpdate flag that Save2 checks and clears.
		return Settings.GetDefaultInstance().IsUpdate;
	}

	public void SetPrerelease(bool value)
	{
		Settings.GetDefaultInstance().IsUpdate = value;
		Settings.GetDefaultInstance().Save();
	}

	public int GetRetryCount()
	{
		return Settings.GetDefaultInstance().BrailleReferenceTableId;
	}

	public void SetRetryCount(int value)
	{
		Settings.GetDefaultInstance().BrailleReferenceTableId = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetSilent()
	{
		return Settings.GetDefaultInstance().IsControlCenterUpdate;
	}

	public void SetSilent(bool value)
	{
		Settings.GetDefaultInstance().IsControlCenterUpdate = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetOffline()
	{
		return Settings.GetDefaultInstance().IsModifierKeysDisabled;
	}

	public void SetOffline(bool value)
	{
		Settings.GetDefaultInstance().IsModifierKeysDisabled = value;
		Settings.GetDefaultInstance().Save();
	}

	public bool GetVerbose()
	{
		return Settings.GetDefaultInstance().IsTelteVexLaunchOnStartUp;
	}

	public void SetVerbose(bool value)
	{
		Settings.GetDefaultInstance().IsTelteVexLaunchOnStartUp = value;
		Settings.GetDefaultInstance().Save();
	}

	public void Save2()
	{
		// Runs only while IsUpdate is set. The flag is cleared and saved before the service
		// upgrade, so later calls skip this block until IsUpdate is set again.
		if (Settings.GetDefaultInstance().IsUpdate)
		{
			Settings.GetDefaultInstance().Upgrade();
			Settings.GetDefaultInstance().IsUpdate = false;
			Settings.GetDefaultInstance().Save();
			updateSettingsService.Upgrade();
		}
	}
}
