/*
 * Asynchronous store of LoadOptions by string key: save, get, remove one or clear all.
 */
using System.Threading.Tasks;

public interface IReaderSettingsStore
{
    Task SavePreferenceAsync(string key, LoadOptions options);

    Task ClearPreferencesAsync();

    Task<LoadOptions> GetLoadOptionAsync(string key);

    Task RemoveAsync(string key);
}
