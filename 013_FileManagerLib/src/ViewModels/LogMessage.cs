namespace FileManagerLib.ViewModels;

/// <summary>
/// Log texts of the file manager screen.
/// </summary>
internal static class LogMessage
{
    public const string TriggerFileItemFailure = "Could not open the format window of the selected drive.";
    public const string OpenFolderFailure = "Could not open the folder.";
    public const string SearchCancelledLog = "Search cancelled.";
    public const string SearchFailure = "Search failed in ";
    public const string DriveSelectionFailure = "Could not list the drives.";
    public const string FolderOrFileDeleteFailurePath = "Could not delete the file or folder: ";
    public const string DeviceChangedLog = "A device was added or removed; the drive list is refreshed.";
}
