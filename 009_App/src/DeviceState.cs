using System.ComponentModel;

/// <summary>
/// Holds the device currently in use and notifies its changes
/// </summary>
public static partial class DeviceState
{
    private static BluetoothDevice3? currentDevice;

    /// <summary>
    /// Event raised when a static property changes
    /// </summary>
    public static event PropertyChangedEventHandler? StaticPropertyChanged;

    /// <summary>
    /// Device currently in use
    /// </summary>
    public static BluetoothDevice3? CurrentDevice
    {
        get
        {
            return currentDevice;
        }
        set
        {
            // Reference comparison: assigning the same instance raises no notification, while a
            // distinct but equal device always does.
            if (!ReferenceEquals(currentDevice, value))
            {
                currentDevice = value;
                OnStaticPropertyChanged(StringLookup.Get(-1893625157));
            }
        }
    }
}
