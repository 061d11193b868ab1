/*
 * Transfers a set of file system entries into a destination folder and lists the visible
 * subfolders whose names match a pattern. CopyFileOld walks the entries in order, gives each one a
 * conflict-free target name, and passes it to MoveFile or CopyDirectoryOld. It adds each helper's
 * result to a running file count that is also handed to the helpers for progress reporting. Every
 * helper call reads its token from the shared _cancellationTokenSource, which is disposed when the
 * loop ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using FileManagerLib.Models;
using FileManagerLib.Models.Enums;
using FileManagerLib.Resources.Strings;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;

namespace FileManagerLib.Services;

internal partial class FileManagerService : IFileManagerService
{
    #region PRIVATE METHODS

    /// <summary>
    /// Copia gli elementi nella cartella di destinazione, spostandoli se si trovano sullo stesso disco
    /// </summary>
    /// <param name="entries">Elementi da copiare</param>
    /// <param name="destinationFolder">Cartella destinazione</param>
    /// <param name="filesCount">Numero di file già copiati</param>
    /// <param name="progress">Avanzamento della copia</param>
    /// <returns>Numero di file copiati</returns>
    private async Task<double> CopyFileOld(IEnumerable<SystemEntry> entries, string destinationFolder, double filesCount, Action<double> progress)
    {
        foreach (SystemEntry systemFrom in entries)
        {
            try
            {
                // Entries whose path no longer exists on disk are skipped without a message.
                if (systemFrom.Type == SystemEntryType.File && File.Exists(systemFrom.FullPath))
                {
                    string path = ProcessFileNameConflict(destinationFolder, systemFrom.Name, true);
                    // Files go through MoveFile whichever drive they are on; only directories
                    // check the drive root.
                    filesCount += await MoveFile(systemFrom, path, filesCount, progress, _cancellationTokenSource.Token);
                }
                else if (systemFrom.Type == SystemEntryType.Directory && Directory.Exists(systemFrom.FullPath))
                {
                    string folderPathDir = ProcessFileNameConflict(destinationFolder, systemFrom.Name, false);
                    string sourceRoot = Path.GetPathRoot(systemFrom.FullPath) ?? string.Empty;
                    string targetRoot = Path.GetPathRoot(folderPathDir) ?? string.Empty;
                    // Roots are compared without case, so C:\a into c:\b is a move, while C:\a
                    // into D:\b is a recursive copy.
                    filesCount += sourceRoot.Equals(targetRoot, StringComparison.OrdinalIgnoreCase)
                        ? await MoveFile(systemFrom, folderPathDir, filesCount, progress, _cancellationTokenSource.Token)
                        : await CopyDirectoryOld(systemFrom, folderPathDir, filesCount, progress, _cancellationTokenSource.Token);
                }
            }
            catch (Win32Exception e)
            {
                // A Win32Exception only skips this entry, and the loop goes on with the next one.
                NLogger.Error($"Errore nello spostamento di: {systemFrom.FullPath}", e);
                _fileManagerDialogService!.ShowGenericMessageBox(string.Format(Strings.MoveError, systemFrom.FullPath));
            }
            catch (OperationCanceledException e)
            {
                NLogger.Info($"Operation Cancelled {e}");
                // Cancelling stops the whole loop, and the count reached so far is still returned.
                break;
            }
        }

        // The shared source is disposed after each call, so a new one must be created before the
        // next transfer reads its Token.
        _cancellationTokenSource?.Dispose();

        return filesCount;
    }

    /// <summary>
    /// Elenca le sottocartelle visibili il cui nome corrisponde all'espressione regolare
    /// </summary>
    /// <param name="path">Cartella da esaminare</param>
    /// <param name="searchPattern">Filtro di ricerca</param>
    /// <param name="regex">Espressione regolare sul nome della cartella</param>
    /// <param name="token"></param>
    /// <returns></returns>
    private static IEnumerable<SystemEntry> EnumerateDirectories(string path, string searchPattern, Regex regex, CancellationToken token)
    {
        EnumerationOptions options = new ()
        {
            IgnoreInaccessible = true,
            AttributesToSkip = FileAttributes.Hidden,
            RecurseSubdirectories = false
        };
        // Hidden and inaccessible folders are left out, and the search does not recurse.
        IEnumerable<DirectoryInfo> directories = new DirectoryInfo(path).EnumerateDirectories(searchPattern, options);

        foreach (DirectoryInfo directory in directories.Where(d => regex.IsMatch(d.Name)))
        {
            // Because this is a lazy iterator, cancellation is checked only when the caller asks
            // for the next matching folder.
            token.ThrowIfCancellationRequested();
            yield return new SystemEntry(directory.Name, directory.FullName, SystemEntryType.Directory, directory.LastWriteTime);
        }
    }

    #endregion
}
