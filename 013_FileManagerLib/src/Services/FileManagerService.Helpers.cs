using System.Media;
using CommonLib.Utils;
using FileManagerLib.Models;
using FileManagerLib.Services.Interface;

namespace FileManagerLib.Services;

/// <summary>
/// The members the other parts of FileManagerService call and none of them holds.
/// </summary>
internal partial class FileManagerService : IFileManagerService
{
    /// <summary>
    /// Tells the owner to refresh when the watched folder changes.
    /// </summary>
    private DelegateCommand? _refreshEntriesCommand;

    /// <summary>
    /// Lets one icon load at a time.
    /// </summary>
    private readonly SemaphoreSlim _iconLoadLock = new(1, 1);

    /// <summary>
    /// The folder whose files a compression is adding.
    /// </summary>
    private string ProgressPath { get; set; } = string.Empty;

    private static IEnumerable<FileInfo> EnumerateFilesWithCancellation(DirectoryInfo directory, EnumerationOptions options, CancellationToken cancellationToken)
    {
        foreach (var file in directory.EnumerateFiles("*", options))
        {
            cancellationToken.ThrowIfCancellationRequested();
            yield return file;
        }
    }

    /// <summary>
    /// Creates the folder and any missing parents, and gives the path of the named entry inside it.
    /// </summary>
    private static string CreateDirectoryAndSubdirectoriesHierarchy(string directoryPath, string name, char separator)
    {
        Directory.CreateDirectory(directoryPath);
        return AddSeparatorToPath(directoryPath, name, separator);
    }

    private static string AddSeparatorToPath(string directoryPath, string name, char separator)
        => directoryPath.TrimEnd(separator) + separator + name;

    private static bool DeleteFilePermanently(string path)
    {
        File.Delete(path);
        return !File.Exists(path);
    }

    private static bool DeleteFolderPermanently(string path)
    {
        Directory.Delete(path, true);
        return !Directory.Exists(path);
    }

    /// <summary>
    /// Reports, at each finished chunk, the share done of the whole job in percent: the share done before this
    /// folder plus this folder's share times its bytes copied (whole files so far and the current file's bytes).
    /// </summary>
    private static WindowsApi.IOProgressResultCallback CreateCopyProgressCallback(long totalBytes, Func<long> copiedBytes,
        double progressSource, double progressBase, Action<double>? progress)
        => (totalFileSize, totalBytesTransferred, streamSize, streamBytesTransferred, streamNumber, reason, sourceFile, destinationFile, data) =>
        {
            if (reason == WindowsApi.CopyCallbackReason.CALLBACK_CHUNK_FINISHED && totalBytes > 0)
            {
                progress?.Invoke((progressBase + progressSource * (copiedBytes() + totalBytesTransferred) / totalBytes) * 100);
            }

            return WindowsApi.CopyProgressResult.PROGRESS_CONTINUE;
        };

    /// <summary>
    /// Moves a file or folder through MoveFileWithProgress, giving its share of the work.
    /// </summary>
    private Task<double> MoveFile(SystemEntry entry, string destinationPath, double progressBase, Action<double> progress,
        CancellationToken cancellationToken)
        => CopyFileOrMoveAsync(entry, destinationPath, progressBase, CalculateTotalBytesSize([entry]), progress, false, cancellationToken);

    /// <summary>
    /// Copies a folder's files one by one through CopyFileEx, giving its share of the work.
    /// </summary>
    private Task<double> CopyDirectoryOld(SystemEntry entry, string destinationPath, double progressBase, Action<double> progress,
        CancellationToken cancellationToken)
        => CopyDirectoryFilesAsync(entry, destinationPath, progressBase, CalculateTotalBytesSize([entry]), progress,
            cancellationToken);

    /// <summary>
    /// Runs a file operation again, after half a second, while another process holds a file it needs (a sharing
    /// violation), up to three tries.
    /// </summary>
    private static async Task RetryFileOperation(Func<Task> operation)
    {
        for (var attempt = 1; ; attempt++)
        {
            try
            {
                await operation();
                return;
            }
            catch (IOException ex) when (ex.HResult == -2147024864 && attempt < 3)
            {
                await Task.Delay(500);
            }
        }
    }

    private static void BeepOk() => SystemSounds.Beep.Play();
}
