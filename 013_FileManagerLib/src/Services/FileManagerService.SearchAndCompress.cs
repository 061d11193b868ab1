namespace FileManagerLib.Services;

using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Resources.Strings;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;

/// <summary>
/// Service for file system operations
/// </summary>
internal partial class FileManagerService : IFileManagerService
{
    /// <summary>
    /// Stream results to allow to monitor the finding process.
    /// </summary>
    /// <param name="path"></param>
    /// <param name="searchPattern"></param>
    /// <param name="regex"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException">path is empty</exception>
    /// <exception cref="DirectoryNotFoundException"></exception>
    /// <exception cref="IOException"></exception>
    /// <exception cref="UnauthorizedAccessException"></exception>
    /// <exception cref="OperationCanceledException"></exception>
    private static IEnumerable<SystemEntry> Search(string path, string searchPattern, Regex regex, CancellationToken cancellationToken)
    {
        // Nothing here runs until the caller starts enumerating, so argument, directory and access
        // exceptions surface on the first MoveNext, not at the call.
        var files = Enumerable.Empty<FileInfo>();
        EnumerationOptions enumOptions = new()
        {
            IgnoreInaccessible = true,
            AttributesToSkip = FileAttributes.Hidden | FileAttributes.System,
            RecurseSubdirectories = false
        };

        // The wildcard pattern narrows the listing first, then the regex is tested against the
        // bare file name only. The query stays lazy, so files are read one at a time.
        files = (IEnumerable<System.IO.FileInfo>)new DirectoryInfo(path).EnumerateFiles(searchPattern, enumOptions)
            .Where((file) => regex.IsMatch(Path.GetFileName(file.FullName)));

        // stream
        foreach (var file in files)
        {
            // Cancellation is checked only for files that passed both filters, just before each
            // one is yielded.
            cancellationToken.ThrowIfCancellationRequested();
            yield return new(file.Name, file.FullName, SystemEntryType.File, file.LastWriteTime);
        }
    }

    /// <summary>
    /// Moves the specified <see cref="SystemEntry"/> to another location
    /// </summary>
    /// <param name="entry"></param>
    /// <param name="destPath"></param>
    /// <param name="progress"></param>
    /// <param name="totalCount"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    /// <remarks>fullPath must be a valid file or directory path</remarks>
    /// <exception cref="ArgumentNullException">fullPath is null</exception>
    /// <exception cref="ArgumentException">fullPath is empty</exception>
    /// <exception cref="FileNotFoundException"></exception>
    /// <exception cref="IOException"></exception>
    /// <exception cref="UnauthorizedAccessException"></exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="PathTooLongException"></exception>
    public async Task<double> MoveEntryToAsync(SystemEntry entry, string destPath, double progress, long totalCount, CancellationToken cancellationToken)
    {
        // This makes sure the destination root exists even when the source has no subdirectories.
        Directory.CreateDirectory(destPath);

        //   copy all folders & path
        var path = entry.FullPath;
        // All folders are created before any file is copied, so every target file has its parent
        // and empty folders are carried over.
        var subdirectories = Directory.GetDirectories(entry.FullPath!, FileManagerResources.SearchAllPattern, SearchOption.AllDirectories);
        foreach (var subdir in subdirectories)
        {
            // For example, with path C:\a and destPath D:\b, C:\a\x\y maps to D:\b\x\y.
            var newDir = subdir.Replace(path, destPath);
            Directory.CreateDirectory(newDir);
        }
        //  copy all files
        var files = Directory.GetFiles(path, FileManagerResources.SearchAllPattern, SearchOption.AllDirectories);
        foreach (var filePath in files)
        {
            SystemEntry systemEntry = new(Path.GetFileName(filePath), filePath, SystemEntryType.File, default);
            double tmpProgress = progress;

            // The value CopyFileAsync returns is added to the running progress, which carries
            // across files.
            progress = tmpProgress + await CopyFileOrMoveAsync(systemEntry, filePath.Replace(path, destPath), progress, totalCount, UpdateProgressWindow, true, cancellationToken);
        }
        // The source is deleted only after every copy has completed. If a copy throws, the source
        // stays in place.
        var result = DeleteFileSystemEntry(path, DeleteOption.PermanentlyDelete);
        return progress;
    }

    /// <summary>
    /// Compress the specified items in a zip file
    /// </summary>
    /// <param name="entries"></param>
    /// <param name="compressDestination"></param>
    /// <exception cref="ArgumentNullException">fullPath is null</exception>
    /// <exception cref="ArgumentException">fullPath is empty</exception>
    /// <exception cref="FileNotFoundException"></exception>
    /// <exception cref="IOException"></exception>
    /// <exception cref="UnauthorizedAccessException"></exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="PathTooLongException"></exception>
    public async Task<string> CompressEntriesAsync(IEnumerable<SystemEntry> entries, string compressDestination)
    {

        // With no entries, nothing is created and the progress state is left untouched.
        if (entries.Any())
        {
            var totalCount = CalculateTotalBytesSize(entries);
            double progress = 0;
            var parentDirectory = GetContainingFolderName(entries.ElementAt(0));
            var destination = string.Empty;
            this._cancellationTokenSource = new CancellationTokenSource();

            var copyingMessage = string.Format(Strings.Copying, entries.Count(), parentDirectory, compressDestination);
            NLogger.Info(copyingMessage, Platforms.Windows, lineNumber: 344);

            ShowFileProgressWindow(copyingMessage);

            // Exceptions inside the action are logged and not rethrown, so HideFileProgressWindow still runs.
            await TaskRunInternalAsync(
                async () =>
                {
                    // The archive is placed beside the first entry. Create mode opens the file as
                    // new, so an existing archive with that name makes this throw. The path is
                    // returned only once every entry is written; after a failure it stays empty.
                    var zipPath = $"{Path.GetDirectoryName(entries.ElementAt(0).FullPath!)!}\\{compressDestination}.zip";
                    using ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create);

                    foreach (var item in entries)
                    {
                        var pathItem = item.FullPath;
                        if (Directory.Exists(pathItem))
                        {
                            var dirs = new DirectoryInfo(pathItem).GetDirectories("*", SearchOption.AllDirectories);
                            var len = dirs.Length;
                            for (var i = 0; i < len; i++)
                            {
                                // A trailing "/" marks a directory entry. Names start at the selected
                                // folder, so compressing C:\data gives C:\data\logs\old as "data/logs/old/".
                                zip.CreateEntry(Path.GetRelativePath(Path.GetDirectoryName(pathItem)!, dirs[i].FullName).Replace('\\', '/') + "/");
                            }
                            var files = new DirectoryInfo(pathItem).GetFiles("*", SearchOption.AllDirectories);
                            var flen = files.Length;
                            // Each file advances progress by the folder's file count. With 3
                            // files, progress grows by 9.
                            double offset = Convert.ToDouble(flen);
                            for (var i = 0; i < flen; i++)
                            {
                                var file = files[i];
                                zip.CreateEntryFromFile(file.FullName, Path.GetRelativePath(Path.GetDirectoryName(pathItem)!, file.FullName).Replace('\\', '/'));
                                var updateProgress = checked(progress + offset);
                                progress = updateProgress;
                                ProgressPath = pathItem;
                            }
                        }
                        else
                        {
                            zip.CreateEntryFromFile(item.FullPath!, item.FullPath![(item.FullPath!.LastIndexOf('\\') + 1)..]);
                        }
                    }
                    destination = zipPath;

                }
            );
            HideFileProgressWindow();
            return destination;

        }
        return string.Empty;

    }

    /// <summary>
    /// Watcher events are off while the action runs. They are turned back on, after a failure too,
    /// if the watched folder still exists.
    /// </summary>
    private async Task TaskRunInternalAsync(Func<Task> action)
    {
        try
        {
            _folderFileWatcher?.EnableRaisingEvents = false;
            await action();
        }
        catch (Exception ex)
        {
            NLogger.Error(Platforms.Windows, ex, lineNumber: 888);
        }
        finally
        {
            // restore watcher
            if (!string.IsNullOrEmpty(_folderFileWatcher?.Path) && System.IO.Directory.Exists(_folderFileWatcher.Path))
            {
                _folderFileWatcher.EnableRaisingEvents = true;
            }
        }
    }

}
