using CommonLib.DI;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace Program.Tests.CommonLib;

public class LocalProcessDataServiceTests
{
    private readonly ILocalDataService _data = new ServiceCollection().RegisterCommonLibServices(isPackaged: false)
        .BuildServiceProvider().GetRequiredService<ILocalDataService>();

    [Fact]
    public void EachFolderTypeHasItsOwnFolderUnderTheVendorFolder()
    {
        string vendorFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ExampleVendor");
        foreach (var folderType in new[] { LocalFolderType.Local, LocalFolderType.LocalCache, LocalFolderType.LocalShared, LocalFolderType.Roaming, LocalFolderType.Temporary })
        {
            string folder = _data.GetFolderPath(folderType);
            Assert.StartsWith(vendorFolder, folder);
            Assert.Equal("ODAC.Sample." + folderType, Path.GetFileName(folder));
        }
        Assert.Equal(string.Empty, _data.GetFolderPath(LocalFolderType.CommonProgramFiles));
    }

    [Fact]
    public void TheConfigSettingsAndBackupFoldersAreTheLocalFolder()
    {
        // 010 puts its databases in Config and its settings backup in Settings; 006 its backup in Backup.
        string local = _data.GetFolderPath(LocalFolderType.Local);
        Assert.NotEqual(string.Empty, local);
        Assert.Equal(local, _data.GetFolderPath(LocalFolderType.Config));
        Assert.Equal(local, _data.GetFolderPath(LocalFolderType.Settings));
        Assert.Equal(local, _data.GetFolderPath(LocalFolderType.Backup));
    }

    [Fact]
    public async Task FilesAreWrittenReadAndDeletedInTheirFolder()
    {
        string name = Guid.NewGuid() + ".txt";
        await _data.CreateFileAsync("content", name, LocalFolderType.Temporary);

        Assert.True(await _data.ItemExistsAsync(name, LocalFolderType.Temporary));
        Assert.False(await _data.ItemExistsAsync(name, LocalFolderType.Local));
        Assert.Equal("content", await _data.ReadFileAsync(name, LocalFolderType.Temporary));

        await _data.DeleteItemAsync(name, LocalFolderType.Temporary);
        Assert.False(await _data.ItemExistsAsync(name, LocalFolderType.Temporary));
        Assert.Equal(string.Empty, await _data.ReadFileAsync(name, LocalFolderType.Temporary));
    }
}
