/*
 * File and folder operations addressed by a name inside a LocalFolderType folder; only
 * ReadFileFromPathAsync takes a full path. Passing Config or Settings is the same as passing
 * Local.
 */
using CommonLib.Models;

namespace CommonLib.Services.Interfaces
{
    public interface ILocalDataService
    {
        String GetFolderPath(LocalFolderType folderType);

        /// <summary>
        /// The content comes before the file name, and both are strings, so swapping them still
        /// compiles.
        /// </summary>
        Task CreateFileAsync(string fileContent, string desiredFileName, LocalFolderType folderType);

        Task<String> ReadFileAsync(String desiredFileName, LocalFolderType folderType);

        Task<String> ReadFileFromPathAsync(String path);

        Task CreateFolderAsync(string desiredFolderName, LocalFolderType folderType);

        Task CleanFolderAsync(String desiredFolderName, LocalFolderType folderType, IEnumerable<String> excludedElements = null);

        Task DeleteItemAsync(String desiredItemName, LocalFolderType folderType);

        Task<bool> ItemExistsAsync(String desiredItemName, LocalFolderType folderType);
    }
}
