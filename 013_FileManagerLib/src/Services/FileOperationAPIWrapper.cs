using CommonLib.Utils;

namespace FileManagerLib.Services;

/// <summary>
/// Shell file operations without any dialog.
/// </summary>
internal static class FileOperationAPIWrapper
{
    public static bool DeleteToRecycleBin(string path) => WindowsApi.DeleteFile(path, (short)(FileOperationFlags.FOF_ALLOWUNDO |
        FileOperationFlags.FOF_NOCONFIRMATION | FileOperationFlags.FOF_SILENT | FileOperationFlags.FOF_NOERRORUI));
}
