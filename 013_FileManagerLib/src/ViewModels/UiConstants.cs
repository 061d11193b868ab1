using FileManagerLib.Services;

namespace FileManagerLib.ViewModels;

/// <summary>
/// The paths the screen holds in place of a folder while it shows the drives or the recycle bin. They are the paths
/// DriveManagerService gives those entries, so opening an entry sets the matching one.
/// </summary>
internal static class UiConstants
{
    public const string DriveSelectionPath = DriveManagerService.MyComputerFolder;
    public const string RecycleBinPath = DriveManagerService.RecycleBinFolder;
}
