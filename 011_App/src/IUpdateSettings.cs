using System;

public interface IUpdateSettings
{
    UpdateLib.Services.Interfaces.IUpdateSettingsService GetSettingsService();
    DateTime GetNextUpdateNotificationDate();
    void SetNextUpdateNotificationDate(DateTime value);
    /// <summary>
    /// Stored on its own; nothing here ties it to the next update notification date.
    /// </summary>
    DateTime GetLastCrashReport();
    void SetLastCrashReport(DateTime value);
    bool GetAutoCrashReportEnabled();
    void SetAutoCrashReportEnabled(bool value);
    bool GetAutoUpdatesEnabled();
    void SetAutoUpdatesEnabled(bool value);
    bool GetIsUpdate();
    void SetIsUpdate(bool value);
    /// <summary>
    /// The keyboard layout id is a plain int, and this contract sets no range on it.
    /// </summary>
    int GetKeyboardLayoutId();
    void SetKeyboardLayoutId(int value);
    bool GetControlCenterUpdate();
    void SetControlCenterUpdate(bool value);
    bool GetModifierKeysDisabled();
    void SetModifierKeysDisabled(bool value);
    bool GetTelteVexLaunchOnStartUp();
    void SetTelteVexLaunchOnStartUp(bool value);
    void UpgradeSettingsAfterUpdate();
}
