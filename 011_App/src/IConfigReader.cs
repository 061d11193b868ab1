public interface IConfigReader
{
    string GetVersion();
    string GetChannel();
    string GetPath();
    string GetUrl();
    bool IsInstalled();
    bool IsCached();
    bool IsReadOnly();
    /// <summary>
    /// Validate reports only a bool, not which check failed.
    /// </summary>
    bool Validate(bool strict);
    void Reload();
}
