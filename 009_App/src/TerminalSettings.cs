using CommonLib.Models;
using CommonLib.Services.Interfaces;

/// <summary>
/// The terminal's setting: automatic reconnection is off while the file AutoConnectDisabled
/// stands in the terminal's configuration folder (beside the device file).
/// </summary>
public sealed class TerminalSettings : AppSettings
{
    private readonly string filePath;
    private bool isAutoConnectDisabled;

    public TerminalSettings(ILocalDataService localData)
    {
        filePath = Path.Combine(localData.GetFolderPath(LocalFolderType.ConfigurationFolder), StringLookup.Get(-1893624881), "AutoConnectDisabled");
        Load();
    }

    public event EventHandler<FlagEventArgs>? SettingChanged;

    /// <summary>
    /// Reads the setting again and tells a change.
    /// </summary>
    public void Load()
    {
        bool value = File.Exists(filePath);
        if (value != isAutoConnectDisabled)
        {
            isAutoConnectDisabled = value;
            SettingChanged?.Invoke(this, new FlagEventArgs(value));
        }
    }

    public bool IsAutoConnectDisabled()
    {
        return isAutoConnectDisabled;
    }

    public void Dispose()
    {
        SettingChanged = null;
    }
}
