using CommonLib.ViewModels;
using FileManagerLib.Models;
using FileManagerLib.Resources.Strings;
using FileManagerLib.Services.Interface;
using FileManagerLib.ViewModels;
using Zaltaria.NLogger;
using System.Collections;
using System.Text.RegularExpressions;
using System.Windows.Shell;

namespace FileManagerLib.Services
{
    /// <summary>
    /// Provides file management operations.
    /// </summary>
    internal partial class FileManagerService : IFileManagerService
    {
        /// <summary>
        /// Enumerates files and directories in the specified path and, recursively, in its subdirectories.
        /// </summary>
        /// <param name="path">The path to enumerate.</param>
        /// <param name="searchPattern">The search pattern to match entry names.</param>
        /// <param name="regex">The regex to match entry names.</param>
        /// <param name="token">Cancellation token.</param>
        /// <returns>
        /// An IEnumerable of SystemEntry objects.
        /// </returns>
        static IEnumerable<SystemEntry> EnumerateFilesAndFolders(string path, string searchPattern, Regex regex, CancellationToken token)
        {
            // Because this is an iterator, the check runs on the first MoveNext, not at the call,
            // so a token cancelled before enumeration starts throws before any entry is yielded.
            token.ThrowIfCancellationRequested();

            // Each folder yields its matching files first, then its matching folders, and only
            // then descends, so a folder's own results always come before those of its subfolders.
            foreach (var item in Search(path, searchPattern, regex, token))
            {
                yield return item;
            }
            
            foreach (var item in EnumerateDirectories(path, searchPattern, regex, token))
            {
                yield return item;
            }

            // Subfolders are taken by path alone, with no pattern or regex, so the walk also
            // reaches matches below folders whose names do not match.
            foreach (var directory in GetSubDirectories(path))
            {
                // Checked once per subfolder, so a cancel takes effect between branches as well as
                // at the start of each nested call.
                token.ThrowIfCancellationRequested();

                foreach (var item in EnumerateFilesAndFolders(directory.FullName, searchPattern, regex, token))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Moves a set of FileSystemEntries to a specified destination.
        /// </summary>
        /// <param name="moveEntries">The collection of FileSystemEntry items to move.</param>
        /// <param name="destination">The destination to move the items to.</param>
        /// <returns>
        /// A task representing the asynchronous move operation, with a string result indicating the outcome.
        /// </returns>
        public async Task<string> MoveMany(IEnumerable<SystemEntry> moveEntries, string destination)
        {
            // An empty batch returns an empty string without replacing the token source, logging,
            // announcing or beeping.
            if (!moveEntries.Any())
                return string.Empty;

            // moveEntries is enumerated again by each of these calls and by the loop, so it should
            // be a materialized collection whose contents do not change during the move.
            var totalSize = CalculateTotalBytesSize(moveEntries);
            var moved = 0d;
            // Only the first entry's path is shown in the message, even when the batch spans
            // several folders.
            var path = GetContainingFolderName(moveEntries.ElementAt(0));
            var result = string.Empty;

            // A fresh source per call replaces the field, so a cancel reaches only the move now
            // running.
            _cancellationTokenSource = new CancellationTokenSource();

            var msg = string.Format(Strings.Moving, moveEntries.Count(), path, destination);
            NLogger.Info(msg);
            ShowFileProgressWindow(msg);

            await RetryFileOperation(async () =>
            {
                foreach (var entry in moveEntries)
                {
                    // moved is carried from entry to entry; each call returns the new running
                    // amount, which progress is measured against totalSize.
                    moved = await MoveEntryAsync(entry, destination, moved, totalSize, _cancellationTokenSource.Token);
                }

                // result becomes destination only once every entry has moved; otherwise it stays
                // empty.
                result = destination;
            });

            BeepOk();

            return result;
        }

        /// <summary>
        /// Moves a single entry to the specified destination, reporting progress.
        /// </summary>
        /// <param name="entry">The entry to move.</param>
        /// <param name="destination">The destination path.</param>
        /// <param name="moved">The amount already processed.</param>
        /// <param name="totalSize">The total size of the operation.</param>
        /// <param name="token">Cancellation token.</param>
        /// <returns>The amount processed after this entry.</returns>
        async Task<double> MoveEntryAsync(SystemEntry entry, string destination, double moved, long totalSize, CancellationToken token)
        {
            // Moving goes through CopyEntryAsync with UpdateProgressWindow as the reporter, so a move
            // reports progress the same way a copy does.
            return await CopyEntryAsync(entry, destination, moved, totalSize, UpdateProgressWindow, true, token);
        }
    }
}
