/// <summary>
/// EventArgs carrying a tracked device and what changed on it
/// </summary>
public sealed class DeviceEventArgs : EventArgs
{
    private readonly DeviceDescriptor _changeType;
    private readonly BluetoothDevice2 _device;

    public DeviceEventArgs(DeviceDescriptor changeType, BluetoothDevice2 device)
    {
        _changeType = changeType;
        _device = device;
    }

    public BluetoothDevice2 GetDevice() => _device;

    public DeviceDescriptor GetChangeType() => _changeType;
}
