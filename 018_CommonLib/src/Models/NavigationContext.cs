/*
 * Describes one navigation step: target view model, parameters, navigation type and region type.
 * NavigationParameters is an ordered key/value list that allows duplicate keys and matches keys by
 * ordinal, case-sensitive comparison.
 */
using CommonLib.Models.Navigations.Regions;
using CommonLib.ViewModels;

namespace CommonLib.Models;

public class NavigationContext
{
    public NavigationContext() { }
    public NavigationParameters? NavigationParameters { get; set; }
    public AbstractBaseViewModel? ViewModel { get; set; }
    public NavigationType NavigationType { get; set; }
    public RegionType RegionType { get; set; }
}


public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
{
    readonly List<KeyValuePair<string, object>> list = [];

    public void Add(string key, object value) => list.Add(new KeyValuePair<string, object>(key, value));

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => list.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

    /// <summary>
    /// A matching entry whose value cannot be cast to T is skipped and the scan continues, so
    /// entries ("id", "7") then ("id", 7) make TryGetValue&lt;int&gt;("id") return 7.
    /// </summary>
    public bool TryGetValue<T>(string key, out T? value)
    {
        foreach (KeyValuePair<string, object> item in list)
            if (string.Compare(item.Key, key, StringComparison.Ordinal) == 0)
                try
                {
                    value = (T)item.Value;
                    return true;
                }
                catch { }

        value = default;
        return false;
    }

    /// <summary>
    /// No type check here, so the first matching key wins; null means no key matched.
    /// </summary>
    public object? this[string key]
    {
        get
        {
            foreach (KeyValuePair<string, object> keyValuePair in list)
                if (string.Compare(keyValuePair.Key, key, StringComparison.Ordinal) == 0)
                    return keyValuePair.Value;

            return null;
        }
    }
}
