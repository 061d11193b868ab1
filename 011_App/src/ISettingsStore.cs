using System.Threading.Tasks;

public interface ISettingsStore
{
    bool IsEnabled();
    void SetEnabled(bool value);
    Task<bool> CheckEnabledAsync();
    Task<bool> TrySaveAsync(string key, bool value);
    /// <summary>
    /// Values come back as strings even though TrySaveAsync stores booleans.
    /// </summary>
    Task<string> LoadValueAsync(bool fromCache, string key);
}
