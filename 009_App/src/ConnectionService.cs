/// <summary>
/// ConnectAsync reports a bool, while DisconnectAsync returns only a Task.
/// </summary>
public interface ConnectionService : IDisposable
{
    event EventHandler<DeviceEventArgs> DeviceChanged;
    event EventHandler Connected;
    event EventHandler Disconnected;
    event EventHandler ConnectionFailed;
    Task<bool> ConnectAsync(BluetoothDevice2 device);
    Task DisconnectAsync();
}
