/*
 * Provides the file manager's file-system work: listing a folder, searching a folder tree, reading
 * the Recycle Bin, opening files, and copying or moving entries while showing a progress window.
 * Listing and searching keep only names that contain digits followed by whitespace and a hyphen.
 * Copy and move batches wait on one SemaphoreSlim, so only one batch runs at a time, and both
 * drive the same FileProgressWindow. The window receives the shared CancellationTokenSource when
 * it is shown. A 25 ms timer nudges the bar while the recorded percentage is under 50, and the
 * chunked stream loops report real percentages through UpdateProgressWindow.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Enumeration;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using CommonLib.Helpers;
using CommonLib.Utils;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Services.Interface;
using FileManagerLib.Views;
using Zaltaria.NLogger;
using Microsoft.WindowsAPICodePack.Shell;
using System.Windows;
using System.Timers;
using Microsoft.Extensions.DependencyInjection;

namespace FileManagerLib.Services;

internal partial class FileManagerService : IFileManagerService
{
    private readonly IFileManagerDialogService? _fileManagerDialogService;
    /// <summary>
    /// Field for the cancel command; nothing in this class assigns or reads it.
    /// </summary>
    private DelegateCommand? _cancelFileOperationCommand;
    private FileSystemWatcher? _folderFileWatcher;

    private FileProgressWindow? _fileProgressWindow;
    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why its handler
    /// marshals to the dispatcher.
    /// </summary>
    private System.Timers.Timer? _actionTimer;
    /// <summary>
    /// Shared by every copy and move batch and handed to the progress window. It is replaced after
    /// a cancellation so the next batch does not start already cancelled.
    /// </summary>
    private CancellationTokenSource _cancellationTokenSource;

    /// <summary>
    /// Parent of the roaming application-data folder, or an empty string when Path.GetDirectoryName
    /// returns null.
    /// </summary>
    private readonly string _rootParentPath = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData))?? string.Empty;

    /// <summary>
    /// Last percentage reported by UpdateProgressWindow or ResetProgressWindow. The timer only
    /// nudges the bar while this is below 50.
    /// </summary>
    private double _progressWindowPercentage = 0;
    /// <summary>
    /// Initial and maximum count of 1, so CopyEntriesAsync and MoveEntriesAsync exclude each other.
    /// </summary>
    private readonly SemaphoreSlim _semaphoreSlim = new(1, 1);

    public FileManagerService(IFileManagerDialogService fileManagerDialogService)
    {
        _fileManagerDialogService = fileManagerDialogService;
        _cancellationTokenSource = new CancellationTokenSource();
        // The window and timer are created asynchronously on the UI dispatcher. Until that
        // callback runs, both fields are null, and ShowFileProgressWindow does nothing.
        DispatcherHelper.Dispatcher.BeginInvoke(() =>
        {
            _fileProgressWindow = new FileProgressWindow();
            _actionTimer = new System.Timers.Timer();
            _actionTimer.Interval = 25;
            _actionTimer.Elapsed += ActionTimerOnElapsed;
        });
    }

    private void ActionTimerOnElapsed(object sender, ElapsedEventArgs e)
    {
        // Keeps the bar moving for operations that report little progress. Once real progress
        // reaches 50, or ResetProgressWindow sets 95, the ticks stop changing it.
        if (_progressWindowPercentage < 50)
        {
            NLogger.Debug(nameof(FileManagerService));
            DispatcherHelper.Dispatcher.Invoke(() => _fileProgressWindow?.UpdatePercentage(1));
        }
    }

    private void ShowFileProgressWindow(string fileName)
    {
        if (_fileProgressWindow is not null)
        {
            // Hands the current token source to the window. A cancel raised there is seen by the
            // copy and move loops through _cancellationTokenSource.Token.
            _fileProgressWindow.SetWindow(fileName, _cancellationTokenSource);
            // Calls the parameterless overload to make the window visible, then starts the nudging
            // timer.
            ShowFileProgressWindow();
            _actionTimer.Start();
        }
    }

    private void HideFileProgressWindow()
    {
        if (_fileProgressWindow is not null)
        {
            // Stops the timer before hiding the window. Resetting the percentage to 0 lets the
            // next batch's timer nudge again.
            _actionTimer.Stop();
            _fileProgressWindow.Visibility = Visibility.Hidden;
            _progressWindowPercentage = 0;
        }
    }

    /// <summary>
    /// Get Windows user's home directory
    /// </summary>
    public string GetHomePath()
    {
        return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    }

    /// <summary>
    /// Get a directory's parent directory
    /// </summary>
    public string GetParentPath(string path)
    {
        // A root such as "C:\" has no parent, so the result is an empty string rather than null.
        return new DirectoryInfo(path).Parent?.FullName ?? string.Empty;
    }

    /// <summary>
    /// Crawl a folder and return a list of files and folders in that folder
    /// </summary>
    public IEnumerable<SystemEntry> CrawlFolder(string path, Regex? searchPattern = null)
    {
        if (!Directory.Exists(path))
        {
            throw new InvalidOperationException("Directory does not exist: " + path);
        }

        // Name filter. For example, "03 - Intro" matches and "Intro" does not. It applies to
        // folders as well as files.
        var rx = new Regex(@"[0-9]+\s-");

        // Reading is shallow. Hidden entries and the "." and ".." entries are left out, and
        // folders that cannot be accessed are skipped instead of throwing.
        var enumerationOptions = new EnumerationOptions
        {
            AttributesToSkip = FileAttributes.Hidden,
            IgnoreInaccessible = true,
            RecurseSubdirectories = false,
            ReturnSpecialDirectories = false
        };

        var folders = new DirectoryInfo(path)
            .GetDirectories("*", enumerationOptions)
            .Where(f => rx.IsMatch(f.Name));

        // Added only after the folders are read, because the options object is reused. Folders
        // therefore skip only hidden entries, while files also skip system files.
        enumerationOptions.AttributesToSkip |= FileAttributes.System;
        var files = new DirectoryInfo(path)
            .GetFiles("*", enumerationOptions)
            .Where(f => rx.IsMatch(f.Name));

        // The optional caller pattern narrows files only. Folders are filtered solely by the
        // digit-hyphen regex.
        if (searchPattern != null)
        {
            files = files.Where(f => searchPattern.IsMatch(f.Name));
        }

        var folderEntries = CreateEntries(folders) ?? Array.Empty<SystemEntry>();
        var fileEntries = CreateEntries(files) ?? Array.Empty<SystemEntry>();

        // Folders come before files in the result.
        var entries = folderEntries.Concat(fileEntries);
        return entries;
    }

    /// <summary>
    /// Search a folder recursively and return a list of files and folders found matching the pattern. 
    /// Excludes Hidden and System files and protected Windows folders
    /// </summary>
    public IEnumerable<SystemEntry> SearchFolder(string path, string searchPattern,
        CancellationToken cancellationToken = default)
    {
        if (!Directory.Exists(path))
        {
            throw new InvalidOperationException("Directory does not exist: " + path);
        }

        cancellationToken.ThrowIfCancellationRequested();

        // A pattern without * or ? is treated as a substring search. For example, "rep" becomes
        // "*rep*".
        var containsWildcard = searchPattern.Contains('*') || searchPattern.Contains('?');

        var searchString = containsWildcard ? searchPattern : "*" + searchPattern + "*";

        var rx = new Regex(@"[0-9]+\s-");

        // SearchFolderRecursively is an iterator. Its own existence and cancellation checks run
        // only as the caller enumerates, while the checks above run at call time.
        var searchResult = SearchFolderRecursively(path, searchString, rx, cancellationToken);

        return searchResult;
    }

    /// <summary>
    /// Get the non-hidden subdirectories of a directory
    /// </summary>
    private static IEnumerable<DirectoryInfo> GetSubDirectories(string path)
    {
        var enumerationOptions = new EnumerationOptions
        {
            IgnoreInaccessible = true, AttributesToSkip = FileAttributes.Hidden, RecurseSubdirectories = false
        };
        var directories = new DirectoryInfo(path).EnumerateDirectories("*", enumerationOptions);
        return directories;
    }

    /// <summary>
    /// Recursively search folders for files and folders matching the file search pattern
    /// </summary>
    private static IEnumerable<SystemEntry> SearchFolderRecursively(string path, string searchPattern, Regex filter,
        CancellationToken cancellationToken)
    {
        // Checked again at every level of the recursion, so cancelling the token stops the walk
        // before the next directory is read.
        cancellationToken.ThrowIfCancellationRequested();

        if (!Directory.Exists(path))
        {
            throw new InvalidOperationException("Directory does not exist: " + path);
        }

        var enumerationOptions = new EnumerationOptions
        {
            IgnoreInaccessible = true, AttributesToSkip = FileAttributes.Hidden, RecurseSubdirectories = false
        };
        var directories = (new DirectoryInfo(path).EnumerateDirectories("*", enumerationOptions));

        // Only directories are yielded. The walk descends into every non-hidden, accessible
        // subdirectory, even one whose name fails the filter, so matches can be found beneath
        // non-matching folders.
        foreach (var directory in directories)
        {
            if (filter.IsMatch(directory.Name))
            {
                // Default simple-expression matching is case-insensitive. For example, "*rep*"
                // matches "12 - Reports".
                if (FileSystemName.MatchesSimpleExpression(searchPattern, directory.Name))
                {
                    yield return new SystemEntry(directory);
                }
            }

            foreach (var entry in SearchFolderRecursively(directory.FullName, searchPattern, filter, cancellationToken))
            {
                yield return entry;
            }
        }
    }

    /// <summary>
    /// Crawl recycle bin to get deleted files/folders
    /// </summary>
    public IEnumerable<DeletedSystemEntry> CrawlRecycleBin(string? customPath = null)
    {
        // Items are collected into a list first; the customPath filter at the end is applied
        // lazily over that list.
        var result = new List<DeletedSystemEntry>();
        // Get the known folder for the Recycle Bin
        var recycleBinFolder = (ShellObject)KnownFolderHelper.FromParsingName(@"::{645FF040-5081-101B-9F08-00AA002F954E}");

        // Loop through each item in the Recycle Bin
        foreach (var item in (IKnownFolder)recycleBinFolder)
        {

            // ToString supplies both the display text and the last argument. Path.GetFileName
            // trims it to its final segment for the entry name.
            var name = item.ToString()!;
            var originalPath = item.ParsingName;
            // An item type of ".zip" is recorded as a file; every other type is recorded as a
            // directory. The deletion date is cast directly from the shell property value.
            result.Add(new DeletedSystemEntry(Path.GetFileName(name), originalPath,
                item.Properties.System.ItemType.Value == ".zip" ? SystemEntryType.File : SystemEntryType.Directory, (DateTime)item.Properties.GetProperty("System.Recycle.DateDeleted").ValueAsObject,name));
        }

        // With a customPath only the entries whose original path equals it are returned; with
        // null, all of them.
        return result.Where(dse => customPath == null || dse.OriginalPath == customPath);
    }

#region OwnMethods

    /// <summary>
    /// Creates SystemEntry objects
    /// </summary>
    private IEnumerable<SystemEntry>? CreateEntries(IEnumerable<FileSystemInfo> fileSystemInfos)
    {
        // The null-conditional returns null only for a null input. Callers fall back to an empty
        // array in that case.
        var entries = fileSystemInfos?.Select(file => new SystemEntry(file));
        return entries;
    }

#endregion

#region Interface implementation

    public IEnumerable<SystemEntry> CrawlRootFolder()
    {
        // Lists the user profile folder with the same digit-hyphen filter as CrawlFolder.
        return CrawlFolder(GetHomePath()) ?? Array.Empty<SystemEntry>();
    }

    public void OpenFile(SystemEntry entry)
    {
        // Null entries and directories are ignored silently.
        if (entry is null || entry.Type != SystemEntryType.File) return;
        try
        {
            // Use ProcessStartInfo class
            using var process = new Process();
            // The file is handed to explorer.exe so Windows opens it with its associated program.
            // ArgumentList takes care of quoting paths that contain spaces.
            process.StartInfo.FileName = "explorer.exe";
            process.StartInfo.ArgumentList.Add(entry.FullPath);
            // Disposing the Process object at the end of this block releases only the handle here;
            // the launched program keeps running.
            process.Start();
        }
        catch (Exception ex)
        {
            NLogger.Error("Error opening file: " + entry.FullPath, ex);
            // Any launch failure is logged and then reported to the user, and the exception is not
            // rethrown.
            _fileManagerDialogService!.ShowGenericMessageBox(String.Format(Resources.Strings.Strings.OpenFileError, entry.FullPath));
        }
    }

    /// <summary>
    /// Initiate copying files and directories from one place to another asynchronously
    /// </summary>
    public async Task<string> CopyEntriesAsync(IEnumerable<SystemEntry> entries, string targetPath)
    {
        var errors = new List<string>();

        SystemEntry[] systemEntries = entries.ToArray();
        var totalCount = systemEntries.Length;
        // Each entry's share of 100. For example, four entries give 25. An empty selection yields
        // positive infinity instead of throwing.
        var oneProgressUnit = 100.0 / totalCount;
        
        // Waits for any running copy or move batch to finish before this one shows the window.
        await _semaphoreSlim.WaitAsync();
        ShowFileProgressWindow($"Copying {totalCount} selected items...");
        
        try
        {
            foreach (var entry in systemEntries)
            {
                // Read before the operation, since a move removes the source.
                var fileAttributes = File.GetAttributes(entry.FullPath);
                // The conflict check runs before the copy, so the FileMode.Create in CopyFileAsync
                // writes to a name that GetUniqueName chose.
                var uniqueName = ProcessFileNameConflict(targetPath, entry.Name, entry.Type == SystemEntryType.File);
                var targetFullPath = Path.Combine(targetPath, uniqueName);

                try
                {
                    if (entry.Type == SystemEntryType.File)
                    {
                        var length = new FileInfo(entry.FullPath).Length;
                        await CopyFileAsync(entry, targetFullPath, oneProgressUnit, length, _cancellationTokenSource.Token);
                    }
                    else
                    {
                        var size = GetDirectorySize(entry.FullPath);
                        await CopyDirectoryAsync(entry, targetFullPath, oneProgressUnit, size, _cancellationTokenSource.Token);
                        // Only directories get the source attributes re-applied; copied files keep
                        // the attributes they were created with.
                        new DirectoryInfo(targetFullPath).Attributes = fileAttributes;
                    }
                    // Catches a cancel that landed after the last chunk, so the loop still stops
                    // before the next entry.
                    _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                }
                catch (OperationCanceledException)
                {
                    errors.Add($"Copy operation canceled while copying {entry.Name}.");
                    // A fresh source is needed because a cancelled token stays cancelled. The
                    // break abandons the remaining entries.
                    _cancellationTokenSource = new CancellationTokenSource();
                    break;
                }
                catch (Exception ex)
                {
                    // Other per-entry failures are recorded and the loop moves on to the next
                    // entry.
                    errors.Add($"Error copying {entry.Name}: {ex.Message}");
                    NLogger.Error(nameof(FileManagerService), ex);
                }
            }
            // A short pause before the final "All finished!" state, which is then hidden in the
            // finally block.
            await Task.Delay(500);
            ResetProgressWindow();
            return errors.Count == 0 ? "Copy operation completed successfully!" : "Copy operation completed with errors:\n" + string.Join("\n", errors); 
        }
        catch (Exception ex)
        {
            if (ex is OperationCanceledException)
            {
                _cancellationTokenSource = new CancellationTokenSource();
            }
            NLogger.Error(nameof(FileManagerService), ex);
            return ex.ToString();
        }
        finally
        {
            // Runs on every path, including failures, so the semaphore is always released and the
            // next batch can start.
            HideFileProgressWindow();
            _semaphoreSlim.Release();
        }

    }

    private void ResetProgressWindow()
    {
        // Re-shows the window with a finishing title. Setting 95 stops the timer's nudges, and
        // UpdatePercentage(5) adds the last step.
        ShowFileProgressWindow("All finished!");
        _progressWindowPercentage = 95;
        DispatcherHelper.Dispatcher.Invoke(() => _fileProgressWindow?.UpdatePercentage(5));
    }

    /// <summary>
    /// Move file or directory to another location with duplicate protection
    /// </summary>
    public string MoveFile(string currentPath, string targetPath)
    {
        // A missing source returns an empty string. Moving a path onto itself is a no-op that
        // returns the same path, compared case-insensitively.
        if (!File.Exists(currentPath)) return string.Empty;

        if (currentPath.Equals(targetPath, StringComparison.OrdinalIgnoreCase)) return currentPath;

        // The path returned by GetUniqueName is both the move destination and the return value, so
        // the caller learns where the file ended up.
        var nameWithFairPlay = GetUniqueName(targetPath, true);
        File.Move(currentPath, nameWithFairPlay);

        return nameWithFairPlay;
    }

    /// <summary>
    /// Move file or directory to another location with duplicate protection
    /// </summary>
    public string MoveDirectory(string currentPath, string targetPath)
    {
        if (!Directory.Exists(currentPath)) return string.Empty;

        if (currentPath.Equals(targetPath, StringComparison.OrdinalIgnoreCase)) return currentPath;

        // Same flow as MoveFile, but asks GetUniqueName for a directory name.
        var nameWithFairPlay = GetUniqueName(targetPath, false);
        Directory.Move(currentPath, nameWithFairPlay);

        return nameWithFairPlay;
    }

    /// <summary>
    /// Get folder path for SystemEntry object
    /// </summary>
    private static string GetContainingFolderName(SystemEntry e)
    {
        // For a file, this returns its parent folder's name. For a directory, it returns its own
        // name. For example, C:\A\B\x.txt gives "B", and C:\A\B also gives "B".
        var folderName = e.Type == SystemEntryType.File
            ? new DirectoryInfo(Path.GetDirectoryName(e.FullPath)!).Name
            : new DirectoryInfo(e.FullPath).Name;

        return folderName;
    }

    /// <summary>
    /// Initiate moving files and directories from one place to another asynchronously
    /// </summary>
    public async Task<string> MoveEntriesAsync(IEnumerable<SystemEntry> entries, string targetPath)
    {
        var errors = new List<string>();

        await _semaphoreSlim.WaitAsync();
        // Unlike CopyEntriesAsync, the window is shown before the entries are materialized.
        ShowFileProgressWindow("Moving selected items");
        
        SystemEntry[] systemEntries = entries.ToArray();
        var totalCount = systemEntries.Length;
        var oneProgressUnit = 100.0 / totalCount;
        try
        {
            foreach (var entry in systemEntries)
            {
                // Read before the operation, since a move removes the source.
                var fileAttributes = File.GetAttributes(entry.FullPath);
                var uniqueName = ProcessFileNameConflict(targetPath, entry.Name, entry.Type == SystemEntryType.File);
                var targetFullPath = Path.Combine(targetPath, uniqueName);

                try
                {
                    if (entry.Type == SystemEntryType.File)
                    {
                        var length = new FileInfo(entry.FullPath).Length;
                        await MoveFileAsync(entry, targetFullPath, oneProgressUnit, length, _cancellationTokenSource.Token);
                    }
                    else
                    {
                        var size = GetDirectorySize(entry.FullPath);
                        await MoveDirectoryAsync(entry, targetFullPath, oneProgressUnit, size, _cancellationTokenSource.Token);
                        new DirectoryInfo(targetFullPath).Attributes = fileAttributes;
                    }
                    // A cancel after the last chunk still stops the loop before the next entry.
                    _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                }
                catch (OperationCanceledException)
                {
                    errors.Add($"Move operation canceled while copying {entry.Name}.");
                    _cancellationTokenSource = new CancellationTokenSource();
                    break;
                }
            }

            return errors.Count == 0 ? "Move operation completed successfully." :
                "Move operation completed with errors:\n" + string.Join("\n", errors);

        }
        catch (Exception ex)
        {
            return ex.ToString();
        }
        finally
        {
            HideFileProgressWindow();
            _semaphoreSlim.Release();
        }

    }

    /// <summary>
    /// Checks file name for conflicts and returns unique name if there is one
    /// </summary>
    private string ProcessFileNameConflict(string targetPath, string name, bool isFile)
    {
        // Builds the candidate path under targetPath and returns GetUniqueName's result. The
        // caller combines that result with targetPath again.
        var targetFullPath = Path.Combine(targetPath, name);
        var uniqueName = GetUniqueName(targetFullPath, isFile);
        return uniqueName;
    }

    /// <summary>
    /// Copies file to target location
    /// </summary>
    private async Task<double> CopyFileAsync(SystemEntry entry, string targetFullPath, double oneProgressUnit,
        long totalFileLength, CancellationToken cancellationToken)
    {
        // Uses a 163,840-byte buffer, twice 81,920 bytes.
        const int bufferSize = 81920 * 2;
        var buffer = new byte[bufferSize];
        var totalRead = 0;

        // The source and destination streams are disposed when the method returns. FileMode.Create
        // overwrites any file already at the destination.
        await using var sourceStream = new FileStream(entry.FullPath, FileMode.Open, FileAccess.Read);
        await using var destStream = new FileStream(targetFullPath, FileMode.Create, FileAccess.Write);

        int read;
        while ((read = await sourceStream.ReadAsync(buffer.AsMemory(0, bufferSize), cancellationToken)) > 0)
        {
            totalRead += read;
            await destStream.WriteAsync(buffer.AsMemory(0, read), cancellationToken);
            // Real progress fills 90 percent of the bar. For example, after one buffer of a
            // 1,048,576-byte file, 163840 / 1048576 × 90 ≈ 14.06. A zero-length file never enters
            // the loop, so it reports nothing.
            UpdateProgressWindow((double)totalRead / totalFileLength * 90);
        }

        // Returns the unit unchanged. Callers await the task and ignore the value.
        return oneProgressUnit;
    }

    /// <summary>
    /// Updates the file copying progress window
    /// </summary>
    private void UpdateProgressWindow(double percentage)
    {
        // Recording the value lets the timer stop nudging once real progress reaches 50.
        _progressWindowPercentage = percentage;
        // Invoke blocks the copy loop until the UI thread has drawn the new value.
        DispatcherHelper.Dispatcher.Invoke(() => _fileProgressWindow!.ShowProgress(percentage));
    }

    /// <summary>
    /// Recursively copies a directory and all of its content to target directory
    /// </summary>
    private async Task<double> CopyDirectoryAsync(SystemEntry entry, string targetFullPath, double oneProgressUnit,
        long totalCount, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // CreateDirectory succeeds if the folder already exists.
        Directory.CreateDirectory(targetFullPath);

        var files = Directory.GetFiles(entry.FullPath);
        var dirs = Directory.GetDirectories(entry.FullPath);

        foreach (var file in files)
        {
            var name = Path.GetFileName(file);
            var destFile = Path.Combine(targetFullPath, name);
            var specifiedFile = new FileInfo(file);
            var size = specifiedFile.Length;
            // Each file here measures its progress against the whole directory size passed in as
            // totalCount, rather than its own length.
            await CopyFileAsync(new SystemEntry(specifiedFile), destFile, oneProgressUnit, totalCount,
                cancellationToken);
        }

        foreach (var dir in dirs)
        {
            var name = Path.GetFileName(dir);

            var destDir = Path.Combine(targetFullPath, name);
            var systemEntry = new SystemEntry(new DirectoryInfo(dir));
            // Depth-first copy: the files at this level are copied first, then each subdirectory
            // is copied recursively with the same size and token.
            await CopyDirectoryAsync(systemEntry, destDir, oneProgressUnit, totalCount, cancellationToken);
        }

        return oneProgressUnit;
    }

    private async Task<double> MoveFileAsync(SystemEntry entry, string targetFullPath, double oneProgressUnit,
        long totalFileLength, CancellationToken cancellationToken)
    {
        const int bufferSize = 81920 * 2;
        var buffer = new byte[bufferSize];
        var totalRead = 0;

        // FileShare.Delete is what lets the File.Delete below succeed while sourceStream is still
        // open. The await using declarations close the streams only when the method returns.
        await using var sourceStream = new FileStream(entry.FullPath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Delete);
        await using var destStream = new FileStream(targetFullPath, FileMode.Create, FileAccess.Write);

        int read;
        while ((read = await sourceStream.ReadAsync(buffer.AsMemory(0, bufferSize), cancellationToken)) > 0)
        {
            totalRead += read;
            await destStream.WriteAsync(buffer.AsMemory(0, read), cancellationToken);
            UpdateProgressWindow((double)totalRead / totalFileLength * 90);
        }

        // The source is removed only after every chunk has been written. A cancel or failure
        // part-way leaves the source in place.
        File.Delete(entry.FullPath);
        return oneProgressUnit;
    }

    private async Task<double> MoveDirectoryAsync(SystemEntry entry, string targetFullPath, double oneProgressUnit,
        long totalCount, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // The move rebuilds the tree at the target and deletes the source piece by piece, rather
        // than calling Directory.Move.
        Directory.CreateDirectory(targetFullPath);

        var files = Directory.GetFiles(entry.FullPath);
        var dirs = Directory.GetDirectories(entry.FullPath);

        foreach (var file in files)
        {
            var name = Path.GetFileName(file);
            var destFile = Path.Combine(targetFullPath, name);

            var specifiedFile = new FileInfo(file);
            var size = specifiedFile.Length;
            // Unlike CopyDirectoryAsync, each file's progress is measured against its own length.
            await MoveFileAsync(new SystemEntry(specifiedFile), destFile, oneProgressUnit, size,
                cancellationToken);
        }

        foreach (var dir in dirs)
        {
            var name = Path.GetFileName(dir);

            var destDir = Path.Combine(targetFullPath, name);
            var systemEntry = new SystemEntry(new DirectoryInfo(dir));
            await MoveDirectoryAsync(systemEntry, destDir, oneProgressUnit, totalCount, cancellationToken);
        }

        // The non-recursive Delete succeeds only on an empty directory, which holds once every
        // file and subdirectory above has been moved out.
        Directory.Delete(entry.FullPath);

        return oneProgressUnit;
    }


#endregion
}
