using CommonLib.Services.Interfaces;
using CommonLib.Models;

/// <summary>
/// Helper class for managing the persistence of BLE devices
/// </summary>
public sealed class BLEDevicePersistence : DeviceStore
{
    #region Fields

    /// <summary>Path of the device cache file</summary>
    private readonly string filePath;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="BLEDevicePersistence"/> class.
    /// </summary>
    /// <param name="localData">Access to persistence service</param>
    public BLEDevicePersistence(ILocalDataService localData)
    {
        var basePath = Path.Combine(localData.GetFolderPath(LocalFolderType.ConfigurationFolder), StringLookup.Get(-1893624881));

        // Ensures the cache subfolder exists before any file path inside it is used.
        if (!Directory.Exists(basePath))
        {
            Directory.CreateDirectory(basePath);
        }

        // Only the path is computed here. The cache file itself is not created or read.
        filePath = Path.Combine(basePath, StringLookup.Get(-1893625995));
    }

    #endregion
}
