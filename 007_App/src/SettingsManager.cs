/*
 * Exposes application preferences through ISettingsStore by reading and writing fields on the
 * shared Settings instance, and defines a menu item view model that only carries a text title.
 * Every setter writes the value and then calls Save, so each change is persisted on its own rather
 * than in a batch.
 */
using CommonLib.ViewModels;
using KeyBRF.Properties;

internal sealed class AppPreferences
    : ISettingsStore
{
    public AppPreferences()
    {
    }

    public bool IsConfirmDeleteEnabled()
    {
        return Settings.GetInstance().ConfirmDelete;
    }

    public void SetConfirmDelete(bool value)
    {
        Settings.GetInstance().ConfirmDelete = value;
        // Saving here means callers never need to call Save themselves after this setter.
        Save();
    }

    public string GetPreferredTranslatorId()
    {
        return Settings.GetInstance().PreferredTranslatorId;
    }

    public void SetPreferredTranslatorId(string value)
    {
        Settings.GetInstance().PreferredTranslatorId = value;
        Save();
    }

    /// <summary>
    /// Backed by the preferred encoding setting.
    /// </summary>
    public string PreferredEncoding
    {
        get { return Settings.GetInstance().PreferredEncoding; }
        // Unlike its neighbours this setting is a property, but its setter also saves immediately.
        set
        {
            Settings.GetInstance().PreferredEncoding = value;
            Save();
        }
    }

    public string GetLastUsedDirectory()
    {
        return Settings.GetInstance().LastUsedDirectory;
    }

    public void SetLastUsedDirectory(string value)
    {
        Settings.GetInstance().LastUsedDirectory = value;
        Save();
    }

    public void Save()
    {
        Settings.GetInstance().Save();
    }
}



public sealed class TextMenuItemViewModel : AbstractBaseMenuItemViewModel
{
    public TextMenuItemViewModel(string title)
    {
        // The plain title is wrapped in a ReadableString because that is the type Title holds.
        Title = new CommonLib.Models.ReadableString(title);
    }
    /// <summary>
    /// Triggering this item does nothing; it only displays its title.
    /// </summary>
    public override void TriggerItem()
    {
    }
}
