using FileManagerLib.ViewModels;

namespace FileManagerLib.Services.Interface;

/// <summary>
/// Drives are named only by path strings, and the list methods return view models ready for
/// binding. DeviceChangedHandler carries plain EventArgs with no drive path, so subscribers must
/// query the drive lists again to learn what changed.
/// </summary>
public interface IDriveManagerService
{
    /// <summary>
    /// <para>Requests the list of hard drives in the system.</para>
    /// </summary>
    IEnumerable<SystemEntryViewModel> GetHardDriveList();

    /// <summary>
    /// <para>Requests the list of cloud drives in the system.</para>
    /// </summary>
    IEnumerable<SystemEntryViewModel> GetCloudDriveList();

    /// <summary>
    /// <para>Checks whether the drive is accessible or not.</para>
    /// </summary>
    bool IsDriveAccessible(string drivePath);

    /// <summary>
    /// <para>Provides the recycle bin entry.</para>
    /// </summary>
    SystemEntryViewModel GetRecycleBin();

    /// <summary>
    /// <para>Tries to eject the drive.</para>
    /// </summary>
    bool TryEjectDrive(string drivePath);

    /// <summary>
    /// <para>Checks whether the drive is removable or not.</para>
    /// </summary>
    bool IsDriveRemovable(string drivePath);

    /// <summary>
    /// <para>Triggered when the device changes.</para>
    /// </summary>
    event EventHandler DeviceChangedHandler;
}
