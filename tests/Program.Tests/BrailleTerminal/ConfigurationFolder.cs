using CommonLib.Models;
using CommonLib.Services.Interfaces;

namespace Program.Tests.BrailleTerminal;

/// <summary>
/// Local data whose every folder is the given one; the terminal only asks for folder paths.
/// </summary>
internal sealed class ConfigurationFolder(string folder) : ILocalDataService
{
    public string GetFolderPath(LocalFolderType folderType) => folder;

    public Task CreateFileAsync(string fileContent, string desiredFileName, LocalFolderType folderType) => throw new NotSupportedException();

    public Task<string> ReadFileAsync(string desiredFileName, LocalFolderType folderType) => throw new NotSupportedException();

    public Task<string> ReadFileFromPathAsync(string path) => throw new NotSupportedException();

    public Task CreateFolderAsync(string desiredFolderName, LocalFolderType folderType) => throw new NotSupportedException();

    public Task CleanFolderAsync(string desiredFolderName, LocalFolderType folderType, IEnumerable<string> excludedElements = null) => throw new NotSupportedException();

    public Task DeleteItemAsync(string desiredItemName, LocalFolderType folderType) => throw new NotSupportedException();

    public Task<bool> ItemExistsAsync(string desiredItemName, LocalFolderType folderType) => throw new NotSupportedException();
}
