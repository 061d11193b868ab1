/// <summary>
/// Disposable device link whose connect, disconnect, send, scan start and scan stop calls each
/// report success as a Task of bool. Events announce status, received MAC address, device name and
/// address, added, removed, updated or found devices, connection, disconnection, lost connection
/// and scan start and stop.
/// </summary>
public interface IDeviceClient : IDisposable
{
    event EventHandler<StatusArgs> StatusChanged;
    event EventHandler<MacAddressEventArgs> MacAddressReceived;
    event EventHandler<MacAddressEventArgs3> MacAddressChanged;
    event EventHandler<DeviceNameEventArgs> DeviceNameReceived;
    event EventHandler<MacAddressEventArgs2> DeviceAdded;
    event EventHandler<MacAddressEventArgs2> DeviceRemoved;
    event EventHandler<MacAddressEventArgs2> DeviceUpdated;
    event EventHandler<DeviceFoundEventArgs> DeviceFound;
    event EventHandler<EventArgs> Connected;
    event EventHandler<EventArgs> Disconnected;
    event EventHandler<DeviceAddressEventArgs> DeviceAddressReceived;
    event EventHandler<EventArgs> ScanStarted;
    event EventHandler<EventArgs> ScanStopped;
    event EventHandler<EventArgs> ConnectionLost;
    Task<bool> ConnectAsync();
    Task<bool> DisconnectAsync();
    Task<bool> SendAsync(byte[] data);
    Task<bool> StartScanAsync();
    Task<bool> StopScanAsync();
}
