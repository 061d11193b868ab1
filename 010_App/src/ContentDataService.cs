using System;
using System.Threading.Tasks;

/// <summary>
/// Each call passes straight through to IReaderPreferences with the same key and options.
/// </summary>
internal sealed class ContentDataService : IReaderSettingsStore, IDisposable
{
    private readonly IReaderPreferences _preferences;

    public ContentDataService(IReaderPreferences preferences)
    {
        _preferences = preferences;
    }

    /// <summary>
    /// There is nothing to release here, so Dispose only suppresses finalization.
    /// </summary>
    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }

    public async Task ClearPreferencesAsync()
    {
        await _preferences.ResetPreferencesAsync();
    }

    public async Task<LoadOptions> GetLoadOptionAsync(string key)
    {
        return await _preferences.GetPreferenceAsync(key);
    }

    public async Task RemoveAsync(string key)
    {
        await _preferences.RemovePreferenceAsync(key);
    }

    public async Task SavePreferenceAsync(string key, LoadOptions options)
    {
        await _preferences.SetPreferenceAsync(key, options);
    }
}
