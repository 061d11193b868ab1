extern alias TelteVexApp;

using System.Text.Json;
using Settings = TelteVex.Properties.Settings;

namespace Program.Tests.TelteVex;

public sealed class PinnedAppsTests : IDisposable
{
    private readonly DirectoryInfo _startMenu = Directory.CreateTempSubdirectory("tv-");

    public void Dispose() => _startMenu.Delete(true);

    [Fact]
    public void DefaultPinnedListGivesTenEntriesThatRoundTripAndTheResetReadsTheSameList()
    {
        var settings = Settings.GetDefault();
        var defaultList = (string)settings.Properties[nameof(Settings.PinnedAppsList)].DefaultValue;

        // Read and written as the app store reads and saves the pinned list.
        var entries = JsonSerializer.Deserialize<List<MenuEntry>>(defaultList);
        Assert.Equal(10, entries.Count);
        Assert.Equal(new MenuEntry(@"shell:AppsFolder\bnw-keyfiles_620vaeqw59d26!App", "bnw-keyfiles_620vaeqw59d26", "File Manager: KeyFiles"), entries[7]);
        Assert.Equal(entries, JsonSerializer.Deserialize<List<MenuEntry>>(JsonSerializer.Serialize(entries)));

        var word = entries[3];
        Assert.True(word == word.Clone());
        Assert.Equal(word.GetHashCode(), word.Clone().GetHashCode());
        Assert.False(word == new MenuEntry(word.FullPath, word.Name.ToUpperInvariant(), word.DisplayName));

        // The app list's reset reads the default under its hidden name.
        Assert.Equal(defaultList, settings.Properties[TelteVexApp::StringLookup.GetString(668614255)].DefaultValue);
    }

    [Fact]
    public void StartMenuFolderListsItsVisibleFilesAndAOneFileFolderIsThatFile()
    {
        var accessories = _startMenu.CreateSubdirectory("Accessories");
        foreach (var name in new[] { "Paint.lnk", "Notepad.lnk", ".hidden.lnk" })
        {
            File.WriteAllText(Path.Combine(accessories.FullName, name), string.Empty);
        }

        var folder = new ShellItem(accessories);
        Assert.Equal(AppItemKind.Folder, folder.Kind());
        Assert.Equal(PinnedPathKind.Directory, folder.GetPathKind());
        Assert.True(folder.HasChildren());
        Assert.Equal(["Notepad", "Paint"], folder.Children.Select(child => child.Name).Order());

        var tools = _startMenu.CreateSubdirectory("Tools");
        var toolPath = Path.Combine(tools.FullName, "Tool.lnk");
        File.WriteAllText(toolPath, string.Empty);

        var tool = new ShellItem(tools);
        Assert.Equal(AppItemKind.File, tool.Kind());
        Assert.Equal(PinnedPathKind.File, tool.GetPathKind());
        Assert.Equal(toolPath, tool.SourceFileName());
        Assert.False(tool.HasChildren());

        var sameToolOtherCase = new ShellItem(toolPath.ToUpperInvariant(), "Tool", string.Empty, AppItemKind.File);
        Assert.True(tool == sameToolOtherCase);
        Assert.Equal(tool.GetHashCode(), sameToolOtherCase.GetHashCode());

        var storeApp = new ShellItem(@"shell:AppsFolder\bnw-keybrf_620vaeqw59d26!App", "KeyBRF", string.Empty, AppItemKind.StoreApp);
        Assert.Equal(PinnedPathKind.Other, storeApp.GetPathKind());
    }
}
