using App.Shell;
using KeyBRF.Models;
using LicensingLib.Services;
using Settings = KeyBRF.Properties.Settings;

namespace Program.Tests.KeyBRF;

// They write the test host's user settings file, as the other parts' settings tests do: they share one collection.
[Collection(nameof(UpdateLib.UpdateFeed))]
public sealed class PreferencesTests : IDisposable
{
    public void Dispose() => Settings.GetInstance().Reset();

    [Fact]
    public void PreferencesKeepTranslatorEncodingFolderAndConfirmDeleteAcrossANewInstance()
    {
        var preferences = new AppPreferences();
        preferences.SetPreferredTranslatorId("English UK grade 1");
        preferences.PreferredEncoding = "iso-8859-1";
        preferences.SetLastUsedDirectory("/books");
        preferences.SetConfirmDelete(false);
        Settings.GetInstance().IsUpdate = false;
        Settings.GetInstance().Save();

        // A new instance reads what was saved, under the ids the accessors use.
        var saved = new Settings();
        Assert.Equal("English UK grade 1", saved.PreferredTranslatorId);
        Assert.Equal("iso-8859-1", saved.PreferredEncoding);
        Assert.Equal("/books", saved.LastUsedDirectory);
        Assert.False(saved.ConfirmDelete);
        Assert.False(saved.IsUpdate);
        Assert.Equal("/books", preferences.GetLastUsedDirectory());
    }

    [Fact]
    public void TheConfirmDeleteItemStoresTheStateItShows()
    {
        var item = new SettingMenuItemViewModel(SettingType.ConfirmDelete, new AppPreferences());
        bool before = item.IsItemChecked;

        item.TriggerItem();
        Assert.Equal(!before, item.IsItemChecked);
        Assert.Equal(!before, new Settings().ConfirmDelete);

        item.TriggerItem();
        Assert.Equal(before, new Settings().ConfirmDelete);
    }

    [Fact]
    public void TheEditorsSettingsMenuTogglesConfirmDeleteAndItsEncodingMenuSetsTheExportEncoding()
    {
        var editor = new BrailleEditorViewModel(null!, null!, null!, new LicensingManager(), new AppPreferences(), null!);
        bool before = Settings.GetInstance().ConfirmDelete;

        editor.ToggleSetting(SettingType.ConfirmDelete);
        editor.SetPreferredEncoding("utf-16");

        Assert.Equal(!before, Settings.GetInstance().ConfirmDelete);
        Assert.Equal("utf-16", new Settings().PreferredEncoding);
    }
}
