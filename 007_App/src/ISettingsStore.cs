/// <summary>
/// The editor's stored preferences: confirm-delete, translator, encoding and last folder.
/// </summary>
public interface ISettingsStore
{
    void SetEnabled(bool value);

    string GetName();

    void SetName(string value);

    string Title { get; set; }

    string LoadValue();

    void SetLastUsedDirectory(string value);
}
