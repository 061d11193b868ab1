/// <summary>
/// ConnectDeviceAsync reports a bool, while DisconnectAsync returns only a Task.
/// </summary>
public interface ConnectionService : IDisposable
{
    event EventHandler<DeviceEventArgs> DeviceConnectionChanged;
    event EventHandler Connected;
    event EventHandler Disconnected;
    event EventHandler ConnectionFailed;
    Task<bool> ConnectDeviceAsync(BluetoothDevice2 device);
    Task DisconnectAsync();
}
