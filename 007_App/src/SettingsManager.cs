using CommonLib.ViewModels;
using KeyBRF.Properties;

internal sealed class AppPreferences
    : ISettingsStore
{
    public AppPreferences()
    {
    }

    public bool IsEnabled()
    {
        return Settings.GetInstance().ConfirmDelete;
    }

    public void SetEnabled(bool value)
    {
        Settings.GetInstance().ConfirmDelete = value;
        Reset();
    }

    public string GetName()
    {
        return Settings.GetInstance().PreferredTranslatorId;
    }

    public void SetName(string value)
    {
        Settings.GetInstance().PreferredTranslatorId = value;
        Reset();
    }

    /// <summary>
    /// Backed by the preferred encoding setting, not a display title.
    /// </summary>
    public string Title
    {
        get { return Settings.GetInstance().PreferredEncoding; }
        set
        {
            Settings.GetInstance().PreferredEncoding = value;
            Reset();
        }
    }

    public string LoadValue()
    {
        return Settings.GetInstance().LastUsedDirectory;
    }

    public void SetLastUsedDirectory(string value)
    {
        Settings.GetInstance().LastUsedDirectory = value;
        Reset();
    }

    /// <summary>
    /// Writes the shared Settings instance to storage. Every setter calls this, so each change is
    /// saved immediately rather than batched.
    /// </summary>
    public void Reset()
    {
        Settings.GetInstance().Save();
    }
}



public sealed class TextMenuItemViewModel : AbstractBaseMenuItemViewModel
{
    public TextMenuItemViewModel(string title)
    {
        Title = new CommonLib.Models.ReadableString(title);
    }
    /// <summary>
    /// Intentionally empty; this item only shows its label.
    /// </summary>
    public override void TriggerItem()
    {
    }
}
