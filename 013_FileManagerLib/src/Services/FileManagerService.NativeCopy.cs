/*
 * Lists directory entries and copies, moves or deletes files and directories through native
 * Windows calls, reporting overall progress as it goes. Single-file copy and move both go through
 * CopyFileOrMoveAsync, which runs the native call on a worker thread and, after each finished
 * chunk, turns the bytes transferred into an overall percentage for a progress callback. Each file
 * call returns its share of the whole batch, which is its size divided by the total size. Callers
 * add these shares into a running fraction and pass it to the next call as that call's starting
 * point. A CancellationToken is checked inside the native progress callback, and the resulting
 * native error is turned back into an OperationCanceledException. Directory deletion walks the
 * tree depth-first, deleting files before removing each emptied directory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using CommonLib.Utils;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Resources.Strings;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;

namespace FileManagerLib.Services;

internal partial class FileManagerService : IFileManagerService
{
    /// <summary>
    /// Picks the enumeration from the flags: both flags list files and directories, one flag lists
    /// only that kind, and neither flag throws ArgumentException before anything is read. Only the
    /// immediate children of directoryPath are listed.
    /// </summary>
    public IEnumerable<SystemEntry> GetDirectoryContent(string directoryPath, DirectoryContentSearchOptions options,
        bool recursive = false)
    {
        var directoryInfo = new DirectoryInfo(directoryPath);

        var entries = options.HasFlag(DirectoryContentSearchOptions.ShowDirectories) &&
                      options.HasFlag(DirectoryContentSearchOptions.ShowFiles)
            ? directoryInfo.EnumerateFileSystemInfos()
            : options.HasFlag(DirectoryContentSearchOptions.ShowDirectories)
                ? directoryInfo.EnumerateDirectories()
                : options.HasFlag(DirectoryContentSearchOptions.ShowFiles)
                    ? directoryInfo.EnumerateFiles()
                    : throw new ArgumentException(Strings.AtLeastOneOptionMustBeSpecified,
                        nameof(options));

        // The Select is lazy, so each SystemEntry is built only as the caller iterates; every
        // FileSystemInfo here is either a FileInfo or a DirectoryInfo, so anything not a file is a
        // directory.
        return entries.Select(r => new SystemEntry(r.Name, r.FullName,
            // If r is a FileInfo, it means that the entry is a File
            r is FileInfo ? SystemEntryType.File : SystemEntryType.Directory, r.LastWriteTime));
    }


    /// <summary>
    /// The third argument is the fraction of the batch already done, not a byte count, and the
    /// result is this file's fraction to add to it.
    /// </summary>
    public async Task<double> CopyFileToExternalDestinationAsync(SystemEntry entry, string destinationPath,
        double totalCopiedBytesCount, long totalBytesSize,
        CancellationToken cancellationToken)
    {
        return await CopyFileOrMoveAsync(entry, destinationPath, totalCopiedBytesCount, totalBytesSize,
            UpdateProgressWindow, true, cancellationToken);
    }

    /// <summary>
    /// Same progress contract as the copy, but the native move leaves no source file after success.
    /// </summary>
    public async Task<double> MoveFileToExternalDestinationAsync(SystemEntry entry, string destinationPath,
        double totalMovedBytesCount, long totalBytesSize, CancellationToken cancellationToken)
    {
        return await CopyFileOrMoveAsync(entry, destinationPath, totalMovedBytesCount, totalBytesSize,
            UpdateProgressWindow, false, cancellationToken);
    }

    /// <summary>
    /// Returns the path unchanged on success and a formatted error message otherwise, so callers
    /// detect failure by comparing the result with the input, as DeleteDirectoryRecursivelyAsync
    /// does.
    /// </summary>
    public string DeleteFile(string fileFullName, DeleteOption option)
    {
        short flags = (short)(FileOperationFlags.FOF_NOCONFIRMATION |
                              FileOperationFlags.FOF_SILENT |
                              FileOperationFlags.FOF_NOERRORUI);

        bool success;

        if (option == DeleteOption.MoveToRecycleBin)
        {
            // The file will be moved to the bin
            flags |= (short)FileOperationFlags.FOF_ALLOWUNDO;
        }

        success = WindowsApi.DeleteFile(fileFullName, flags);

        if (!success)
        {
            fileFullName = String.Format(Strings.UnexpectedErrorWhileDeletingFile, fileFullName);
        }

        return fileFullName;
    }

    /// <summary>
    /// Deletes every file and recurses into every subdirectory before removing the directory itself
    /// with a non-recursive Directory.Delete, which needs the directory to be empty by then.
    /// Win32Exception and cancellation are handled here without rethrowing, but the plain Exception
    /// raised for a failed file delete propagates to the caller.
    /// </summary>
    public async Task DeleteDirectoryRecursivelyAsync(string directoryFullName, DeleteOption option,
        CancellationToken cancellationToken)
    {
        try
        {
            foreach (var entry in GetDirectoryContent(directoryFullName,
                         DirectoryContentSearchOptions.ShowDirectories | DirectoryContentSearchOptions.ShowFiles))
            {
                cancellationToken.ThrowIfCancellationRequested();
                // The existence checks skip entries that vanished between listing and processing.
                if (entry is { Type: SystemEntryType.File } && File.Exists(entry.FullPath))
                {
                    var fileFullPath = AddSeparatorToPath(directoryFullName, entry.Name, Path.DirectorySeparatorChar);
                    var finalFileFullPath = DeleteFile(fileFullPath, option);

                    if (!finalFileFullPath.Equals(fileFullPath))
                    {
                        // Throw an exception because the file was not removed
                        throw new Exception(finalFileFullPath);
                    }
                }
                else if (entry is { Type: SystemEntryType.Directory } && Directory.Exists(entry.FullPath))
                {
                    var subDirectoryPath = AddSeparatorToPath(directoryFullName, entry.Name, Path.DirectorySeparatorChar);
                    await DeleteDirectoryRecursivelyAsync(subDirectoryPath, option, cancellationToken);
                }
            }

            // Checked again so that a cancel after the last child leaves this directory in place.
            cancellationToken.ThrowIfCancellationRequested();
            Directory.Delete(directoryFullName, false);
        }
        catch (Win32Exception ex)
        {
            NLogger.Error(Strings.RemovingFileOrFolderandtargetdirectoryerror + directoryFullName,
                ex,
                Strings.FileManagerServiceDll, 366);
            // The failure is logged and shown to the user, and the call then returns normally.
            _fileManagerDialogService!.ShowGenericMessageBox(String.Format(Strings.DeleteError, directoryFullName));
        }
        catch (OperationCanceledException ex)
        {
            // A nested call returns normally after logging; its parent then throws at its own next
            // token check and stops too, so each level logs once.
            NLogger.Info($"{Strings.OperationCanceledErrorDeleting} {ex}",
                Strings.FileManagerServiceDll, 371);
        }
    }

    #region Private Fields

    /// <summary>
    /// Win32 error code returned when the operation was canceled.
    /// </summary>
    private const int NativeErrorOperationCanceled = 1235;


    #endregion

    #region Private Methods

    /// <summary>
    /// Copies the top-level entries one after another on a worker thread, keeping a running
    /// fraction of the batch. A Win32 failure on one entry shows a message and moves on to the next
    /// entry, while a cancel ends the loop. The token source is disposed at the end, so a new one
    /// must exist before another run.
    /// </summary>
    private async Task CopyEntriesAsync(IEnumerable<SystemEntry> entries, string destinationRootPath,
        long totalBytesSize)
    {
        string destinationPath;
        double totalCopiedBytesCount = 0;

        await Task.Run(async () =>
        {
            foreach (var entry in entries)
            {
                try
                {
                    if (entry.Type == SystemEntryType.File && File.Exists(entry.FullPath))
                    {
                        // The bool tells ProcessFileNameConflict whether the entry is a file; its
                        // result is the path actually written to.
                        destinationPath = ProcessFileNameConflict(destinationRootPath, entry.Name, true);
                        totalCopiedBytesCount += await CopyFileToExternalDestinationAsync(entry, destinationPath,
                            totalCopiedBytesCount, totalBytesSize, _cancellationTokenSource.Token);
                    }
                    else if (entry.Type == SystemEntryType.Directory && Directory.Exists(entry.FullPath))
                    {
                        destinationPath = ProcessFileNameConflict(destinationRootPath, entry.Name, false);
                        // Adds the combined share of every file copied under this directory.
                        totalCopiedBytesCount += await CopyDirectoryFilesAsync(entry,
                            destinationPath, totalCopiedBytesCount, totalBytesSize, UpdateProgressWindow,
                            _cancellationTokenSource.Token);
                    }
                }
                catch (Win32Exception ex)
                {
                    NLogger.Error("Error while copying file or folder: " + entry.FullPath,
                        ex,
                        Strings.FileManagerServiceDll, 366);
                    _fileManagerDialogService!.ShowGenericMessageBox(String.Format(Strings.CopyError, entry.FullPath));
                }
                catch (OperationCanceledException ex)
                {
                    NLogger.Info($"Copy operation canceled by the user: {ex}",
                        Strings.FileManagerServiceDll, 371);
                    break;
                }
            }

            _cancellationTokenSource?.Dispose();
        });
    }

    /// <summary>
    /// Copies every file under the directory, including subdirectories, rebuilding each file's
    /// relative folder under destinationRootPath. For example, source C:\a, file C:\a\b\c.txt and
    /// destination D:\x give relative folder "b" and target folder D:\x\b. totalSize carries the
    /// running fraction so each file's progress starts where the previous file's ended.
    /// </summary>
    private async Task<double> CopyDirectoryFilesAsync(SystemEntry directoryEntry,
        string destinationRootPath,
        double previousTotalSize, long totalBytesSize, Action<double> progress,
        CancellationToken cancellationToken)
    {
        var directoryInfo = new DirectoryInfo(directoryEntry.FullPath);
        double totalSize = previousTotalSize;

        foreach (var file in EnumerateFilesWithCancellation(directoryInfo,
                     new EnumerationOptions { RecurseSubdirectories = true }, cancellationToken))
        {
            var newDestPath = CreateDirectoryAndSubdirectoriesHierarchy(
                Path.Combine(destinationRootPath, Path.GetRelativePath(directoryInfo.FullName, file.DirectoryName!)),
                file.Name,
                Path.DirectorySeparatorChar);

            totalSize += await CopyFileOrMoveAsync(new SystemEntry(file), newDestPath, totalSize,
                totalBytesSize, progress, true,
                cancellationToken);
        }

        // Subtracting the starting value returns only this directory's share, which the caller
        // adds to its own running total.
        return totalSize - previousTotalSize;
    }

    /// <summary>
    /// Runs the blocking native call on the thread pool and returns fileSize / totalBytesSize. For
    /// example, a 250-byte file in a 1000-byte batch returns 0.25.
    /// </summary>
    private async Task<double> CopyFileOrMoveAsync(SystemEntry entry, string destinationPath,
        double totalProgressPercentage, long totalBytesSize,
        Action<double> progress,
        bool copy,
        CancellationToken cancellationToken)
    {
        return await Task.Run(() =>
        {
            bool cancel = false;
            // Uses the size stored on the entry when present, and otherwise reads it from disk.
            long fileSize = entry.TotalBytesSize ?? GetFileSize(entry.FullPath);
            double progressThreshold = (double)fileSize / totalBytesSize;

            var callback = new WindowsApi.IOProgressResultCallback(CopyProgressHandler);

            // LPPROGRESS_ROUTINE handle each chunk being copied
            bool success = copy ?
                //Documentation -> https://learn.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-copyfileexw
                WindowsApi.CopyFileEx(entry.FullPath, destinationPath, callback, IntPtr.Zero, ref cancel,
                    WindowsApi.CopyFileFlags.COPY_FILE_RESTARTABLE) :
                //Documentation -> https://learn.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-movefilewithprogressw
                WindowsApi.MoveFileWithProgress(entry.FullPath, destinationPath, callback, IntPtr.Zero,
                    WindowsApi.CopyFileFlags.COPY_FILE_RESTARTABLE);

            if (!success)
            {
                // The last Win32 error must be read straight after the failed call, before other
                // native calls can overwrite it.
                var error = Marshal.GetLastWin32Error();

                // A cancel requested from the callback makes the native call fail with this code,
                // which is raised as OperationCanceledException; every other code becomes a
                // Win32Exception.
                if (error == NativeErrorOperationCanceled)
                {
                    string operationText = copy ? Strings.CopyOperationCanceled : Strings.MoveOperationCanceled;
                    throw new OperationCanceledException(operationText + Strings.ByUser);
                }

                throw new Win32Exception(error);
            }

            return progressThreshold;

            #region Local functions

            // Called by the native copy after each chunk, on the copying thread; returning
            // PROGRESS_CANCEL aborts the operation.
            WindowsApi.CopyProgressResult CopyProgressHandler(
                long TotalFileSize,
                long TotalBytesTransferred,
                long StreamSize,
                long StreamBytesTransferred,
                uint dwStreamNumber,
                WindowsApi.CopyCallbackReason dwCallbackReason,
                IntPtr hSourceFile,
                IntPtr hDestinationFile,
                IntPtr lpData)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    cancel = true;
                    return WindowsApi.CopyProgressResult.PROGRESS_CANCEL;
                }

                if (dwCallbackReason == WindowsApi.CopyCallbackReason.CALLBACK_CHUNK_FINISHED)
                {
                    // Use do double because TotalBytesTransferred is really low and a long type convert creates really small numbers
                    double prcdone = (double)TotalBytesTransferred / TotalFileSize;
                    // The chunck transfer is finished, therefore, the caller (callback) must inform that a chunk portion was calculated
                    double prcbyt = (long)(TotalFileSize * prcdone);

                    // This percentage refers to the current file
                    double prc = prcbyt / fileSize;

                    // Example: previous fraction 0.5 and this file's share 0.25, with 100 of 250
                    // bytes done, gives prc 0.4 and (0.4 × 0.25 + 0.5) × 100 = 60 percent.
                    var totalprc = (prc * progressThreshold + totalProgressPercentage) * 100;
                    // Call this method so that the caller is aware that a new chunk was transferred
                    progress.Invoke(totalprc);
                }

                // Other callback reasons, such as starting a new stream, continue without
                // reporting progress.
                return WindowsApi.CopyProgressResult.PROGRESS_CONTINUE;
            }

            #endregion
        });
    }

    #endregion
}
