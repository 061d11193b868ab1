using CommonLib.Utils;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using System.Text.RegularExpressions;
using System.Windows.Media;

namespace FileManagerLib.Services.Interface;

public interface IFileManagerService
{
    /// <summary>
    /// <para>Provides the path for the home folder for the current user.</para>
    /// </summary>
    string GetHomePath();

    /// <summary>
    /// <para>Provides the path for the parent folder for the requested path folder.</para>
    /// </summary>
    /// <returns>Provides the path for the parent folder for the requested path folder, if the path was valid.</returns>
    string GetParentPath(string path);

    /// <summary>
    /// <para>Provides the list of SystemEntry inside the given path folder.</para>
    /// </summary>
    /// <returns>Provides the list of SystemEntry inside the given path folder.</returns>
    IEnumerable<SystemEntry> CrawlFolder(string path, Regex fileFilter = null);

    /// <summary>
    /// <para>Provides the list of SystemEntry inside the given path folder.</para>
    /// </summary>
    /// <returns>Provides the list of SystemEntry inside the given path folder.</returns>
    IEnumerable<SystemEntry> SearchFolder(string path, string search, CancellationToken token);

    /// <summary>
    /// <para>Crawls the recyclebin.</para>
    /// </summary>
    /// <returns>Provides the deleted entries.</returns>
    IEnumerable<DeletedSystemEntry> CrawlRecycleBin(string search = null);

    /// <summary>
    /// <para>Crawls the root folder containing all cloud on hard drive systems.</para>
    /// </summary>
    /// <returns>Provides the cloud and hard drives.</returns>
    IEnumerable<SystemEntry> CrawlRootFolder();

    /// <summary>
    /// <para>Opens the file with the passed SystemEntry.</para>
    /// </summary>
    void OpenFile(SystemEntry file);

    /// <summary>
    /// <para>Copies the file system entry to the <paramref name="destinationDir"/>.</para>
    /// </summary>
    /// <para>Either returns the new path if the operation was successfull, or an error message if not.</para>
    Task<string> CopyEntriesAsync(IEnumerable<SystemEntry> entries, string destinationDir);

    /// <summary>
    /// <para>Moves the file system to the <paramref name="destinationPath"/>.</para>
    /// </summary>
    /// <para>Either returns the new path if the operation was successfull, or an error message if not.</para>
    Task<string> MoveEntriesAsync(IEnumerable<SystemEntry> entries, string destinationPath);

    /// <summary>
    /// <para>Creates the FileWatcher component that watches the system folder of the application user for file changes.</para>
    /// </summary>
    void InitializeFileWatcher(DelegateCommand command, string homePath);

    /// <summary>
    /// <para>Updates the FileWatcher component with a new path to watch.</para>
    /// </summary>
    void UpdateFileWatcherPath(string path);

    /// <summary>
    /// <para>Creates a new directory in the directory where the given <paramref name="sourcePath"/> is located.</para>
    /// </summary>
    /// <returns>Either returns the new path if the operation was successfull, or an error message if not.</returns>
    string CreateNewDirectory(string sourcePath);

    /// <summary>
    /// <para>Generates a new name for the given <paramref name="destinationPath"/> to avoid duplicate names.</para>
    /// </summary>
    /// <returns>Returns the new generated name.</returns>
    string GetUniqueName(string destinationPath, bool isFile);

    /// <summary>
    /// <para>Generates a new name for the given <paramref name="destinationPath"/> to avoid duplicate names. 
    /// The name will be similar to "Folder (2)"</para>
    /// </summary>
    /// <returns>Returns the new generated name.</returns>
    string GetDuplicateNameForRename(string destinationPath, bool isFile);

    /// <summary>
    /// <para>Returns the <paramref name="path"/> of the closest parent directory that exists.</para>
    /// </summary>
    /// <returns>Returns the <paramref name="path"/> of the closest parent directory that exists.</returns>
    string GetExistingParentDirectory(string path);

    /// <summary>
    /// <para>Gets the size of a folder.</para>
    /// </summary>
    /// <returns>Returns the size of the folder in Mb.</returns>
    double GetFolderSizeInMb(string fullPath);

    /// <summary>
    /// <para>Gets the size of a file.</para>
    /// </summary>
    /// <returns>Returns the size of the file in Mb.</returns>
    double GetFileSizeInMb(string fullPath);

    /// <summary>
    /// <para>Checks if it exists.</para>
    /// </summary>
    bool AlreadyExistsInDirectory(string fullPath, bool isFile);

    /// <summary>
    /// <para>Disables the FileWatcher if enabled, performs an action and then re-enables the FileWatcher.</para>
    /// <para>This helps avoid flickering that might occurs due to the Watcher being triggered.</para>
    /// </summary>
    void ExecuteWithoutFileWatcher(Action action);

    /// <summary>
    /// <para>Deletes a file or folder from the file system, with the <paramref name="deleteOption"/> given.</para>
    /// </summary>
    /// <returns>Returns if the deletion was successfull or not.</returns>
    bool DeleteFileSystemEntry(string path, DeleteOption deleteOption);

    /// <summary>
    /// <para>Move a file.</para>
    /// </summary>
    /// <returns>Returns a new path for the file.</returns>
    string MoveFile(string sourcePath, string destinationPath);

    /// <summary>
    /// <para>Move a directory.</para>
    /// </summary>
    /// <returns>Returns a new path for the directory.</returns>
    string MoveDirectory(string sourcePath, string destinationPath);

    /// <summary>
    /// Determines if the selected item is an archive.
    /// </summary>
    /// <returns>True if an archive, otherwise false.</returns>
    bool IsArchive(string path);

    /// <summary>
    /// Restores a deleted entry to a destination path
    /// </summary>
    /// <param name="entry">The entry to restore</param>
    /// <param name="destinationPath">The path to restore to</param>
    /// <returns>Returns the new SystemEntry for the restored entry or null if an error occured.</returns>
    SystemEntry RestoreDeletedEntry(DeletedSystemEntry entry, string destinationPath);

    /// <summary>
    /// <para>Gets the icon of an entry.</para>
    /// </summary>
    /// <param name="fullName">The full name of the entry</param>
    /// <param name="disposed">An out parameter that determines if the icon is disposed or not by the internal API.<br />
    /// this variable should be sent by reference to <see cref="GetEntryIcon"/>.</param>
    ImageSource GetEntryIcon(string fullName, ref bool disposed);

    /// <summary>
    /// <para>Checks if the file system entry at the given path exists.</para>
    /// </summary>
    /// <returns>True if exists or false otherwise.</returns>
    bool FileSystemEntryExists(string path, SystemEntryType type);
}
