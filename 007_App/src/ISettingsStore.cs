/// <summary>
/// The editor's stored preferences: confirm-delete, translator, encoding and last folder.
/// </summary>
public interface ISettingsStore
{
    void SetConfirmDelete(bool value);

    string GetPreferredTranslatorId();

    void SetPreferredTranslatorId(string value);

    string PreferredEncoding { get; set; }

    string GetLastUsedDirectory();

    void SetLastUsedDirectory(string value);
}
