using System;

public interface IUpdateSettings
{
    UpdateLib.Services.Interfaces.IUpdateSettingsService GetSettingsService();
    DateTime GetLastCheck();
    void SetLastCheck(DateTime value);
    /// <summary>
    /// Next check is stored separately; nothing here ties it to the last check.
    /// </summary>
    DateTime GetNextCheck();
    void SetNextCheck(DateTime value);
    bool GetAutoUpdate();
    void SetAutoUpdate(bool value);
    bool GetNotify();
    void SetNotify(bool value);
    bool GetPrerelease();
    void SetPrerelease(bool value);
    /// <summary>
    /// Retry count is a plain int, and this contract sets no range on it.
    /// </summary>
    int GetRetryCount();
    void SetRetryCount(int value);
    bool GetSilent();
    void SetSilent(bool value);
    bool GetOffline();
    void SetOffline(bool value);
    bool GetVerbose();
    void SetVerbose(bool value);
    void Save2();
}
