using CommonLib.Extensions;
using CommonLib.Utils;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Services.Interface;
using FileManagerLib.Views;
using Zaltaria.NLogger;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace FileManagerLib.Services
{
    /// <summary>
    /// Implements <see cref="IFileManagerService"/> and provides methods to work with file system entries.
    /// </summary>
    internal partial class FileManagerService : IFileManagerService
    {
        #region [private methods]

        private async Task<double> CopyEntryAsync(SystemEntry newSystemEntry, string targetPath, double currentProgress, long entrySize, Action<double> updateProgress, bool copyToCurrentDirectory, CancellationToken cancellationToken)
        {
            if (newSystemEntry.Type.Equals(SystemEntryType.File))
            {
                int size = 0;
                var startProgress = currentProgress;
                // Buffer is a sixteenth of the entry size, kept between 4 KB and 64 KB, with 8 KB
                // when the size is unknown. A 10 KB file gets 4096, a 160,000-byte file gets
                // 10,000 and a 10 MB file gets 65,536.
                var bufferSize = newSystemEntry.TotalBytesSize switch
                {
                    null => 8192,
                    _ => (int)(Math.Min(Math.Max(newSystemEntry.TotalBytesSize.Value / 16.0, 4 * 1024), 64 * 1024) / 4 * 4)
                };

                // The source is opened with FileShare.None, so no other process can open it until
                // the copy finishes.
                using var srcStream = File.Open(newSystemEntry.FullPath, FileMode.Open, FileAccess.Read, FileShare.None);
                // File.Create truncates any file already at this name.
                using var destStream = File.Create(Path.Combine(targetPath, newSystemEntry.Name));

                byte[] buffer = new byte[bufferSize];
                int bytesRead;

                while ((bytesRead = await srcStream.ReadAsync(buffer.AsMemory(0, buffer.Length), cancellationToken)) > 0)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    await destStream.WriteAsync(buffer.AsMemory(0, bytesRead), cancellationToken);

                    if (updateProgress != null)
                    {
                        size += bytesRead;
                        // Worked numbers for entrySize 1000 and size 500: the other-folder term is
                        // 500 / 1000 * 80 = 40, and the same-folder term is 500 / (1000 + 125) *
                        // 80 ≈ 35.6. Size is the running total, so the term is added to the
                        // progress at the file's start.
                        currentProgress = startProgress + (copyToCurrentDirectory ? size / (entrySize + (double)(size * size) / (2 * entrySize)) * 80
                                                                           : size / (double)entrySize * 80);
                    }
                }
            }
            else if (newSystemEntry.Type.Equals(SystemEntryType.Directory))
            {
                var directoryPath = Path.Combine(targetPath, newSystemEntry.Name);
                Directory.CreateDirectory(directoryPath);

                foreach (var entry in newSystemEntry.Entries)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    currentProgress = await CopyEntryAsync(entry, directoryPath, currentProgress, entrySize, updateProgress, copyToCurrentDirectory, cancellationToken);
                }
            }

            return currentProgress;
        }

        private static long CalculateTotalBytesSize(IEnumerable<SystemEntry> entries)
        {
            long totalBytesSize = 0;

            foreach (var systemEntry in entries)
            {
                long entryBytesSize = systemEntry.Type switch
                {
                    SystemEntryType.File => GetFileSize(systemEntry.FullPath),
                    SystemEntryType.Directory => GetDirectorySize(systemEntry.FullPath),
                    _ => 0
                };

                totalBytesSize += entryBytesSize;
                // The size is stored on each entry as well, and CopyEntryAsync uses it to choose
                // its buffer.
                systemEntry.TotalBytesSize = entryBytesSize;
            }

            // An empty selection reports 1 instead of 0, so callers that divide by this total
            // never divide by zero.
            return totalBytesSize == 0 ? 1 : totalBytesSize;
        }

        private static long GetFileSize(string filePath)
        {
            // A missing file counts as 0 instead of throwing.
            return File.Exists(filePath) ? new FileInfo(filePath).Length : 0;
        }

        private static long GetDirectorySize(string directoryPath)
        {
            // Sums every file in the whole tree. A missing folder counts as 0.
            long size = Directory.Exists(directoryPath) ? Directory.GetFiles(directoryPath, "*", SearchOption.AllDirectories).Sum(x => new FileInfo(x).Length) : 0;

            return size;
        }

        private async Task<double> CopyAsyncCore(SystemEntry entry, string targetPath, PasteMode pasteMode, double currentProgress, long entrySize, Action<double> updateProgress, CancellationToken cancellationToken)
        {
            // Merge is kept only when the entry has the same type as its parent. A null parent
            // never equals, so a root entry always falls back to KeepBoth.
            if (!entry.Type.Equals(entry.ParentSystemEntry?.Type) && pasteMode.Equals(PasteMode.Merge))
            {
                pasteMode = PasteMode.KeepBoth;
            }

            switch (entry.Type)
            {
                case SystemEntryType.File:
                    var fileName = entry.Name;
                    var directoryName = Path.GetDirectoryName(entry.FullPath);
                    // Plain string comparison, so case or a trailing separator makes the paths
                    // count as different.
                    var copyToCurrentDirectory = targetPath.Equals(directoryName);

                    switch (pasteMode)
                    {
                        case PasteMode.Replace:
                            // Nothing to replace, so the entry is copied under its own name.
                            if (!AlreadyExistsInDirectory(Path.Combine(targetPath, fileName), true)) break;

                            var targetFile = new FileInfo(Path.Combine(targetPath, fileName));
                            var sourceFile = new FileInfo(entry.FullPath);

                            // Cleared so the overwriting CopyTo is not refused on a read-only
                            // target.
                            targetFile.IsReadOnly = false;

                            while (true)
                            {
                                cancellationToken.ThrowIfCancellationRequested();

                                try
                                {
                                    await ExecuteWithoutFileWatcher(() => Task.Run(() => sourceFile.CopyTo(targetFile.FullName, true)));
                                    break;
                                }
                                catch (IOException ex) when (ex.HResult == -2147024864)
                                {
                                    await Task.Delay(500, cancellationToken);
                                }
                            }
                            break;
                        case PasteMode.KeepBoth:
                            entry.Name = GetUniqueName(Path.Combine(targetPath, fileName), true);
                            break;
                        case PasteMode.Merge:
                            break;
                    }

                    currentProgress = await CopyEntryAsync(entry, targetPath, currentProgress, entrySize, updateProgress, copyToCurrentDirectory, cancellationToken);
                    break;
                case SystemEntryType.Directory:
                    directoryName = entry.Name;
                    copyToCurrentDirectory = targetPath.Equals(entry.ParentSystemEntry?.FullPath);
                    var path = Path.Combine(targetPath, directoryName);
                    // Replace needs an existing folder. Without one it behaves like KeepBoth,
                    // which keeps the name when it is free.
                    if (pasteMode == PasteMode.Replace && !AlreadyExistsInDirectory(path, false))
                    {
                        pasteMode = PasteMode.KeepBoth;
                    }

                    switch (pasteMode)
                    {
                        case PasteMode.Replace:
                            // The existing tree is deleted with watcher events off, so the
                            // deletion does not trigger a refresh before the copy recreates it.
                            await ExecuteWithoutFileWatcher(() => Task.Run(() => Directory.Delete(path, true)));
                            break;
                        case PasteMode.KeepBoth:
                            string newFolderPath = GetUniqueName(path, false);
                            entry.Name = Path.GetFileName(newFolderPath);
                            break;
                        // Merge writes into the existing tree. CreateDirectory does nothing on a
                        // folder that exists, and File.Create truncates same-named files.
                        case PasteMode.Merge:
                        default:
                            break;
                    }

                    currentProgress = await CopyEntryAsync(entry, targetPath, currentProgress, entrySize, updateProgress, copyToCurrentDirectory, cancellationToken);
                    break;
                default: throw new InvalidOperationException();
            }

            return currentProgress;
        }

        #endregion

        #region [public methods]

        /// <summary>
        /// Creates a new "New Folder" directory in the specified target path.
        /// </summary>
        /// <param name="targetPath">The path where the new directory will be created.</param>
        /// <returns>The name of the new directory created, or an empty string if the target path does not exist or the directory could not be made.</returns>
        public string CreateNewDirectory(string targetPath)
        {
            if (Directory.Exists(targetPath) is false)
            {
                return string.Empty;
            }

            var newDirectoryPath = Path.Combine(targetPath, Resources.Strings.Strings.NewFolder);
            // Taken name: a numbered name is used in its place.
            newDirectoryPath = AlreadyExistsInDirectory(newDirectoryPath, false) ? Path.Combine(targetPath, GetDuplicateNameForRename(newDirectoryPath, false)) : newDirectoryPath;

            ExecuteWithoutFileWatcher(() => Directory.CreateDirectory(newDirectoryPath));

            return Directory.Exists(newDirectoryPath) ? newDirectoryPath : string.Empty;
        }

        /// <summary>
        /// Generates a unique name for a file or folder by appending a number to the filename.
        /// </summary>
        /// <param name="path">The path of the file or folder.</param>
        /// <param name="isFile">Indicates whether the entry is a file.</param>
        /// <returns>The full path of the entry with a unique name.</returns>
        public string GetUniqueName(string path, bool isFile)
        {
            // A path that is still free is returned unchanged.
            if (isFile && !File.Exists(path) || !isFile && !Directory.Exists(path))
            {
                return path;
            }

            var targetPath = Path.GetDirectoryName(path);
            var name = isFile ? Path.GetFileNameWithoutExtension(path) : Path.GetFileName(path);
            var extension = isFile ? Path.GetExtension(path).ToLower() : string.Empty;

            var regex = new Regex(Regex.Escape(name) + @"\(\d+\)$");
            var count = isFile ? Directory.GetFiles(targetPath).Where(x => regex.Match(Path.GetFileNameWithoutExtension(x)).Success).Count() : Directory.GetDirectories(targetPath).Where(x => regex.Match(Path.GetFileName(x)).Success).Count();

            // The numbered copies already there are counted, so the next number follows them: "a.txt" with
            // "a(1).txt" beside it gives "a(2).txt". A number still taken after a gap is skipped.
            string result;
            do result = Path.Combine(targetPath, name + StringifyNumberWithBrackets(++count) + extension);
            while (AlreadyExistsInDirectory(result, isFile));

            return result;
        }

        /// <summary>
        /// Returns a new duplicate name for a file or folder name using one of the patterns NAME(count) or NAME count.
        /// </summary>
        /// <param name="path">The path of the file or folder.</param>
        /// <param name="isFileEntryType">Indicates whether the entry is a file.</param>
        /// <returns>The new duplicate name.</returns>
        public string GetDuplicateNameForRename(string path, bool isFileEntryType)
        {
            var directoryName = Path.GetDirectoryName(path);
            var pattern = isFileEntryType ? Path.GetFileNameWithoutExtension(path) : Path.GetFileName(path);
            var extension = isFileEntryType ? Path.GetExtension(path) : string.Empty;

            // Matches the bare name, the name followed by (n), or the name followed by plain
            // digits, with the extension, ignoring case.
            Regex regex = new($@"^{Regex.Escape(pattern)}(\(\d+\)|\d+)?{Regex.Escape(extension.ToLower())}$", RegexOptions.IgnoreCase);
            var matches = (isFileEntryType ? Directory.GetFiles(directoryName).Select(x => regex.Match(Path.GetFileName(x))) : Directory.GetDirectories(directoryName).Select(x => regex.Match(Path.GetFileName(x)))).Where(x => x.Success);
            var count = matches.Count();
            // maxNumber is the largest number in an existing "name(n)" or "namen" match, and 0
            // when there is none.
            var maxNumber = matches.Select(x => x.Groups[1].Value).Select(number => int.TryParse(Regex.Replace(number, @"[()]", ""), out var n) ? n : 0).DefaultIfEmpty(0).Max();

            // With "New folder", "New folder(2)" and "New folder5", count is 3 and max is 5, so 4
            // is used. With only "New folder", count is 1 and max is 0, so 1 is used.
            // A number that is still taken is skipped.
            var number = count + 1 < maxNumber ? count + 1 : maxNumber + 1;
            while (AlreadyExistsInDirectory(Path.Combine(directoryName, $"{pattern}({number}){extension}"), isFileEntryType)) number++;
            var result = $"{pattern}({number}){extension}";

            return result;
        }

        /// <summary>
        /// Retrieves the first existing parent directory in the file system.
        /// </summary>
        /// <param name="path">The path of the directory.</param>
        /// <returns>The existing parent directory, or an empty string if none exists.</returns>
        public string GetExistingParentDirectory(string path)
        {
            var parentDirectory = path;
            // Walks upward until a folder exists. Empty is returned once no parent is left.
            while (!Directory.Exists(parentDirectory))
            {
                parentDirectory = GetParentPath(parentDirectory);
                if (string.IsNullOrEmpty(parentDirectory))
                {
                    return string.Empty;
                }
            }

            return parentDirectory;
        }

        /// <summary>
        /// Checks if a file or directory already exists in the specified path.
        /// </summary>
        /// <param name="entryPath">The path to the entry.</param>
        /// <param name="isFileEntryType">Whether the entry is a file.</param>
        /// <returns>True if the file or directory already exists, false if it does not.</returns>
        public bool AlreadyExistsInDirectory(string entryPath, bool isFileEntryType)
        {
            return isFileEntryType ? File.Exists(entryPath) : Directory.Exists(entryPath);
        }

        /// <summary>
        /// Converts a number to a string enclosed in parentheses if it is not zero.
        /// </summary>
        /// <param name="number">The number to be stringified.</param>
        /// <returns>A string representation of the number enclosed in parentheses if it is not zero. Otherwise, returns a default suffix.</returns>
        private static string StringifyNumberWithBrackets(int number)
        {
            // 0 gives "1", and any other number n gives "(n)", e.g. 3 gives "(3)".
            return number != 0 ? $@"({number})" : @"1";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSystemWatcher"/> class.
        /// </summary>
        /// <param name="refreshEntriesCommand">The delegate to tell the owner to refresh.</param>
        /// <param name="path">The path to the directory to watch for file system changes.</param>
        public void InitializeFileWatcher(DelegateCommand refreshEntriesCommand, string path)
        {
            _folderFileWatcher = new FileSystemWatcher
            {
                Path = path,
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName,
                Filter = "*.*",
                EnableRaisingEvents = true
            };

            _refreshEntriesCommand = refreshEntriesCommand;

            _folderFileWatcher.Created += OnWatcherEntryCreated;
            _folderFileWatcher.Deleted += OnWatcherEntryDeleted;
            _folderFileWatcher.Renamed += OnWatcherEntryRenamed;
            _folderFileWatcher.Changed += OnWatcherEntryChanged;
        }
        /// <summary>
        /// Updates the path that the file system watcher observes.
        /// </summary>
        /// <param name="path">The path of the folder.</param>
        public void UpdateFileWatcherPath(string path)
        {
            if (_folderFileWatcher is not null && Directory.Exists(path))
            {
                // The path change is made with events off and is ignored for folders that do not
                // exist.
                ExecuteWithoutFileWatcher(() => _folderFileWatcher.Path = path);
            }
        }

        /// <summary>
        /// Temporarily disables file watcher events for changes that are triggered internally.
        /// </summary>
        /// <param name="operation">The operation that needs to be executed without the file watcher being triggered.</param>
        public void ExecuteWithoutFileWatcher(Action operation)
        {
            // When no watcher has been initialized, the operation runs all the same.
            try
            {
                // Events stay off for the whole operation so the service's own changes do not
                // trigger a refresh.
                _folderFileWatcher?.EnableRaisingEvents = false;
                operation.Invoke();
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown. For example, an unknown delete option
                // thrown inside DeleteFileSystemEntry makes that method return false.
                NLogger.Error("Error executing an operation without the file watcher", ex);
            }
            finally
            {
                // Events come back, after a failure too, only if the watched folder still exists,
                // since the operation may have removed it.
                if (!string.IsNullOrEmpty(_folderFileWatcher?.Path) && Directory.Exists(_folderFileWatcher.Path))
                {
                    _folderFileWatcher.EnableRaisingEvents = true;
                }
            }
        }

        private async Task ExecuteWithoutFileWatcher(Func<Task> operation)
        {
            _folderFileWatcher?.EnableRaisingEvents = false;
            try
            {
                await operation();
            }
            finally
            {
                // Unlike the synchronous overload, this one only checks that Path is set before
                // re-enabling events, and it lets the operation's exception through.
                if (_folderFileWatcher?.Path is not null)
                {
                    _folderFileWatcher.EnableRaisingEvents = true;
                }
            }
        }

        /// <summary>
        /// Deletes a file system entry .
        /// </summary>
        /// <param name="path">The path to the file system entry to delete.</param>
        /// <param name="deleteOption">The option to use when deleting the file system entry.</param>
        /// <returns>True if the entry was successfully deleted, false if it does not exists.</returns>
        public bool DeleteFileSystemEntry(string path, DeleteOption deleteOption)
        {
            // Returns false without touching the watcher when nothing exists at the path.
            if (!File.Exists(path) && !Directory.Exists(path))
            {
                return false;
            }

            var success = false;
            ExecuteWithoutFileWatcher(() =>
            {
                switch (deleteOption)
                {
                    case DeleteOption.PermanentlyDelete:
                        // The directory check decides between folder and file deletion, because
                        // the path was only known to exist as one of them.
                        success = Directory.Exists(path) ? DeleteFolderPermanently(path) : DeleteFilePermanently(path);

                        break;
                    case DeleteOption.MoveToRecycleBin:
                        success = FileOperationAPIWrapper.DeleteToRecycleBin(path);

                        break;
                    default: throw new InvalidOperationException();
                }
            });

            return success;
        }

        /// <summary>
        /// Determines whether the given file path points to an archive file.
        /// </summary>
        /// <param name="path">The path of the file to be checked.</param>
        /// <returns><c>true</c> if the file is an archive; otherwise, <c>false</c>.</returns>
        public bool IsArchive(string path)
        {
            try
            {
                // Anything that cannot be opened as a zip archive counts as false, including a
                // missing or locked file.
                using var archive = ZipFile.OpenRead(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the size of a file in megabytes (MB).
        /// </summary>
        /// <param name="path">The path of the file.</param>
        /// <returns>The size of the file in megabytes (MB), or 0 if the file does not exist.</returns>
        public double GetFileSizeInMb(string path)
        {
            if (File.Exists(path) is false)
            {
                return 0;
            }

            FileInfo fileInfo = new(path);
            long fileSizeInBytes = fileInfo.Length;
            // Binary megabytes: 5,242,880 bytes is 5.0.
            double fileSizeInMegabytes = fileSizeInBytes / 1048576.0;

            return fileSizeInMegabytes;
        }

        /// <summary>
        /// Calculates the size of a directory in megabytes (MB), including all the files and subdirectories within it.
        /// </summary>
        /// <param name="path">The path of the directory.</param>
        /// <returns>The size of the directory in megabytes (MB).</returns>
        public double GetFolderSizeInMb(string path)
        {
            if (Directory.Exists(path) is false)
            {
                return 0;
            }

            var folderSizeInBytes = 0L;
            var directoryInfo = new DirectoryInfo(path);
            var filesInfo = directoryInfo.GetFiles();
            foreach (var fileInfo in filesInfo)
            {
                folderSizeInBytes += fileInfo.Length;
            }

            // Each folder level is converted to megabytes and added to the recursive totals of its
            // subfolders.
            var folderSizeInMegabytes = folderSizeInBytes / 1048576.0;
            var subDirectories = directoryInfo.GetDirectories();
            foreach (var subDirectory in subDirectories)
            {
                folderSizeInMegabytes += GetFolderSizeInMb(subDirectory.FullName);
            }

            return folderSizeInMegabytes;
        }

        /// <summary>
        /// Restores a previously deleted system entry.
        /// </summary>
        /// <param name="deletedEntry">The deleted entry.</param>
        /// <param name="restorationDirectoryPath">The path to the directory where the entry should be restored.</param>
        /// <returns>The restored entry as a <see cref="SystemEntry"/> object.</returns>
        public SystemEntry RestoreDeletedEntry(DeletedSystemEntry deletedEntry, string restorationDirectoryPath)
        {
            // Builds only the model and does not touch the file system.
            var systemEntry = new SystemEntry(deletedEntry.Name, restorationDirectoryPath, deletedEntry.Type, deletedEntry.LastModified) { IsEntryFavorite = deletedEntry.IsEntryFavorite };

            return systemEntry;
        }

        public ImageSource GetEntryIcon(string fileName, ref bool cancel)
        {
            try
            {
#pragma warning disable CA1416 // Validate platform compatibility
                _iconLoadLock.Wait();
                // cancel is read after the wait, so a request cancelled while waiting returns null
                // without loading an icon.
                return cancel ? null : IconLocator.GetIconFromPath(fileName).ToImageSource();
#pragma warning restore CA1416 // Validate platform compatibility
            }
            catch (Exception ex)
            {
                NLogger.Error("Error loading icon from " + fileName, ex);
                // Any failure yields the default icon instead of an exception.
                return IconLocator.GetDefaultIcon(IconLocator.SIID_DOCNOASSOC).ToImageSource();
            }
            finally
            {
                _iconLoadLock.Release();
            }
        }

        /// <summary>
        /// Determines whether a file or folder specified by its path exists.
        /// </summary>
        /// <param name="path">The path of the file or folder to be checked.</param>
        /// <param name="type">The system entry type (File or Directory).</param>
        /// <returns>True if the file or folder exists, False otherwise.</returns>
        public bool FileSystemEntryExists(string path, SystemEntryType type)
        {
            var result = type switch
            {
                SystemEntryType.File => File.Exists(path),
                SystemEntryType.Directory => Directory.Exists(path),
                _ => false,
            };
            return result;
        }

        /// <summary>
        /// Retrieves the relative path from the specified target path.
        /// </summary>
        /// <param name="relativePath">The relative path.</param>
        /// <param name="targetPath">The target path.</param>
        /// <returns>The relative path from the target path.</returns>
        private static string GetPathFromRelative(string relativePath, string targetPath)
        {
            // Both arguments must be absolute paths, because the Uri constructor throws on
            // relative strings.
            Uri relativeUri = new(relativePath);
            Uri targetUri = new(targetPath);
            // Gives the target relative to the first path. "C:\a\b\" and "C:\a\b\c\d.txt" give
            // "c\d.txt". Without a trailing separator, the last segment of the first path is
            // treated as a file name.
            Uri path = relativeUri.MakeRelativeUri(targetUri);
            // Unescaping turns %20 back into spaces, and the slashes are turned back into Windows
            // separators.
            var result = Uri.UnescapeDataString(path.ToString()).Replace('/', '\\');

            return result;
        }

        /// <summary>
        /// Initializes the file progress window and timer.
        /// </summary>
        private void InitializeProgressWindow()
        {
            // Created hidden and shown later by ShowFileProgressWindow.
            _fileProgressWindow = new FileProgressWindow { Visibility = Visibility.Hidden };
            // One-shot 1-second timer, disabled until something starts it.
            _actionTimer = new System.Timers.Timer(1000) { AutoReset = false, Enabled = false };
            _actionTimer.Elapsed += ActionTimerOnElapsed;
        }

        /// <summary>
        /// Shows the file progress window if it exists.
        /// </summary>
        private void ShowFileProgressWindow()
        {
            _fileProgressWindow?.Show();
        }

        /// <summary>
        /// Refreshes the entries when an entry is created in the watched folder.
        /// </summary>
        /// <param name="sender">The origin of the event.</param>
        /// <param name="e">The original event data.</param>
        void OnWatcherEntryCreated(object sender, FileSystemEventArgs e)
        {
            // FileSystemWatcher raises events on a thread-pool thread, so the command runs off the
            // UI thread.
            _refreshEntriesCommand.Execute(null);
        }

        /// <summary>
        /// Refreshes the entries when an entry is deleted from the watched folder.
        /// </summary>
        /// <param name="sender">The origin of the event.</param>
        /// <param name="e">The original event data.</param>
        void OnWatcherEntryDeleted(object sender, FileSystemEventArgs e)
        {
            _refreshEntriesCommand.Execute(null);
        }

        /// <summary>
        /// Refreshes the entries when an entry is renamed in the watched folder.
        /// </summary>
        /// <param name="sender">The origin of the event.</param>
        /// <param name="e">The original event data.</param>
        void OnWatcherEntryRenamed(object sender, RenamedEventArgs e)
        {
            _refreshEntriesCommand.Execute(null);
        }

        /// <summary>
        /// Refreshes the entries when an entry is changed in the watched folder.
        /// </summary>
        /// <param name="sender">The origin of the event.</param>
        /// <param name="e">The original event data.</param>
        void OnWatcherEntryChanged(object sender, FileSystemEventArgs e)
        {
            _refreshEntriesCommand.Execute(null);
        }

        #endregion
    }
}
