/*
 * Copies every file under an entry's directory into a temporary directory on a worker thread,
 * keeping each file's relative path, and reports progress through a callback. It returns the
 * entry's share of the expected pack size, or 0 when no files are found.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using CommonLib.Utils;
using FileManagerLib.Models;
using FileManagerLib.Services.Interface;

namespace FileManagerLib.Services;

internal partial class FileManagerService : IFileManagerService
{
    private async Task<double> CopyEntryToTempAsync(
        SystemEntry entry, string tempPath, double progressBase, long expectedPackSize,
        Action<double>? progress, CancellationToken ct)
    {
        double result = await Task.Run(() =>
        {
            string sourcePath = entry.FullPath!;
            var files = Directory.GetFiles(sourcePath,
                EncryptedStrings.Get(-2096704561),
                SearchOption.AllDirectories);

            // An entry with no files still gets its directory created in the temp tree, and it
            // adds nothing to progress.
            if (files.Length == 0)
            {
                Directory.CreateDirectory(tempPath);
                return 0.0;
            }

            var totalBytes = entry.TotalBytesSize ?? GetDirectorySize(sourcePath);
            // For example, 200 bytes in a 1000-byte pack gives 0.2.
            var progressSource = (double)totalBytes / (double)expectedPackSize;
            long copiedBytes = 0;
            bool cancel = false;

            // The lambda reads copiedBytes when called, so the callback sees the bytes of files
            // that have already finished copying.
            WindowsApi.IOProgressResultCallback callback = CreateCopyProgressCallback(
                totalBytes, () => copiedBytes, progressSource, progressBase, progress);

            foreach (var path in files)
            {
                if (ct.IsCancellationRequested)
                {
                    cancel = true;
                    throw new OperationCanceledException(EncryptedStrings.Get(-2096701947), ct);
                }

                var relativePath = Path.GetRelativePath(sourcePath, path);
                var dstPath = Path.Combine(tempPath, relativePath);
                Directory.CreateDirectory(Path.GetDirectoryName(dstPath)!);

                // CopyFileEx receives cancel by reference and aborts the copy if the flag becomes
                // true.
                bool ok = WindowsApi.CopyFileEx(path, dstPath, callback,
                    IntPtr.Zero, ref cancel,
                    WindowsApi.CopyFileFlags.CopyFileRestartable);

                if (!ok)
                {
                    var err = Marshal.GetLastWin32Error();
                    // An aborted copy surfaces as cancellation, and any other Win32 error becomes
                    // a Win32Exception.
                    if (err == (int)OperationErrorCode.ERROR_REQUEST_ABORTED)
                    {
                        throw new OperationCanceledException(
                            EncryptedStrings.Get(-2096701894));
                    }
                    throw new Win32Exception(err);
                }

                copiedBytes += new FileInfo(path).Length;
            }

            return progressSource;
        }, ct);

        return result;
    }
}
