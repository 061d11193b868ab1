/// <summary>
/// What the device menu asks of the connection layer: the hosts (the displays it lists) and their
/// changes, the end of the start's discovery, and the commands on a host.
/// </summary>
public interface IConnectionManager : IDisposable
{
    event EventHandler DisplayDetected;
    event EventHandler<DeviceEventArgs> DisplayListChanged;
    event EventHandler BootSyncCompleted;
    event EventHandler DisplayOffline;
    IEnumerable<IBluetoothDevice> GetDevices();
    IEnumerable<IBluetoothDevice> GetConnectedDevices();
    Task<bool> ConnectAsync(IBluetoothDevice device);
    Task<bool> RemoveDeviceAsync(IBluetoothDevice device);
    Task<bool> EjectAsync(IBluetoothDevice device);
    void Unregister(IBluetoothDevice device);
    void ClearDevices();
    void DisconnectAll();
}
