/*
 * Asynchronous store of LoadOptions keyed by string: set, get, remove or reset all.
 */
using System.Threading.Tasks;

public interface IReaderPreferences
{
    Task SetPreferenceAsync(string key, LoadOptions options);

    Task ResetPreferencesAsync();

    Task<LoadOptions> GetPreferenceAsync(string key);

    Task RemovePreferenceAsync(string key);
}
