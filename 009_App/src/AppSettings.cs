/// <summary>
/// Disposable settings source that loads, raises flag change events and reports whether
/// auto-connect is off.
/// </summary>
public interface AppSettings : IDisposable
{
    event EventHandler<FlagEventArgs> SettingChanged;
    void Load();
    bool IsAutoConnectDisabled();
}
