using STM32Communications.Models;

/// <summary>
/// The discovery and connection of the radio's Bluetooth hosts, over the local connections
/// service: its calls answer null or false when the radio cannot be reached, and its events are
/// the radio's broadcasts and the scans it starts and stops.
/// </summary>
public sealed class BluetoothDiscoveryManager : IDisposable
{
    private readonly TSNLNRFLocalConnectionsService _service;

    public BluetoothDiscoveryManager(TSNLNRFLocalConnectionsService service)
    {
        _service = service;
        _service.DeviceConnected += (sender, e) => DeviceConnected?.Invoke(this, e);
        _service.DeviceDisconnected += (sender, e) => DeviceDisconnected?.Invoke(this, e);
        _service.DeviceRemoved += (sender, e) => DeviceRemoved?.Invoke(this, e);
        _service.DevicePaired += (sender, e) => DevicePaired?.Invoke(this, e);
        _service.DeviceAddressReceived += (sender, e) => LocalAddressReceived?.Invoke(this, e);
        _service.DeviceUpdated += (sender, e) => DeviceUpdated?.Invoke(this, e);
        _service.DeviceFound += (sender, e) => DeviceFound?.Invoke(this, e);
        _service.DeviceNameReceived += (sender, e) => DeviceNameChanged?.Invoke(this, e);
        _service.StatusChanged += (sender, e) => StatusChanged?.Invoke(this, e);
    }

    #region Events

    public event EventHandler<MacAddressEventArgs>? DeviceConnected;
    public event EventHandler<MacAddressEventArgs3>? DeviceDisconnected;
    public event EventHandler<MacAddressEventArgs2>? DeviceRemoved;
    public event EventHandler<MacAddressEventArgs>? DevicePaired;
    public event EventHandler<DeviceAddressEventArgs>? LocalAddressReceived;
    public event EventHandler<MacAddressEventArgs2>? DeviceUpdated;
    public event EventHandler<DeviceFoundEventArgs>? DeviceFound;
    public event EventHandler<DeviceNameEventArgs>? DeviceNameChanged;
    public event EventHandler<EventArgs>? DiscoveryFinished;
    public event EventHandler<StatusArgs>? StatusChanged;
    public event EventHandler? ScanningStarted;
    public event EventHandler? ScanningStopped;
    public event EventHandler? AdapterEnabled;
    public event EventHandler? AdapterDisabled;

    #endregion

    #region Public methods

    /// <summary>
    /// The radio is available once the service is initialized over a valid link.
    /// </summary>
    public async Task<bool> IsAdapterAvailableAsync()
    {
        bool isAvailable = await _service.InitializeAsync();
        (isAvailable ? AdapterEnabled : AdapterDisabled)?.Invoke(this, EventArgs.Empty);
        return isAvailable;
    }

    /// <summary>
    /// Scanning is the radio advertising, so that a new host can pair.
    /// </summary>
    public Task StartScanAsync()
    {
        return _service.RunAsync(async radio =>
        {
            if (await radio.StartAdvertisingAsync())
            {
                ScanningStarted?.Invoke(this, EventArgs.Empty);
            }
        });
    }

    public Task StopScanAsync()
    {
        return _service.RunAsync(async radio =>
        {
            await radio.StopAdvertisingAsync();
            ScanningStopped?.Invoke(this, EventArgs.Empty);
        });
    }

    /// <summary>
    /// A discovery is the radio's scan for its hosts (it lists the paired ones it finds, as
    /// DeviceFound); DiscoveryFinished follows when the scan ends or cannot run.
    /// </summary>
    public async Task ResetDiscoveryAsync()
    {
        await _service.RunAsync(radio => radio.ExecuteFirstScanAsync());
        DiscoveryFinished?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// After a discovery the radio reconnects its hosts.
    /// </summary>
    public Task CompleteDiscoveryAsync()
    {
        return _service.RunAsync(radio => radio.ReconnectDevicesAsync());
    }

    public async Task<MacAddressEventArgs?> ConnectAsync(byte[] address)
    {
        BluetoothDevice? host = await _service.CallAsync<BluetoothDevice?>(null, radio => radio.ConnectDeviceAsync(address));
        return host != null ? new MacAddressEventArgs(address, host.Name, host.Id) : null;
    }

    public async Task<MacAddressEventArgs3?> DisconnectAsync(byte[] address)
    {
        BluetoothDevice? host = await _service.CallAsync<BluetoothDevice?>(null, radio => radio.DisconnectDeviceAsync(address));
        return host != null ? new MacAddressEventArgs3(address) : null;
    }

    public async Task<DeviceAddressEventArgs?> RemoveDeviceAsync(byte[] address)
    {
        BluetoothDevice? host = await _service.CallAsync<BluetoothDevice?>(null, radio => radio.PermanentlyRemoveDeviceAsync(address));
        return host != null ? new DeviceAddressEventArgs(address) : null;
    }

    public async Task<bool> SetActiveDeviceAsync(byte[] address)
    {
        return await _service.CallAsync<BluetoothDevice?>(null, radio => radio.ActivateDeviceAsync(address)) != null;
    }

    /// <summary>
    /// Gives the radio the computer's Bluetooth address.
    /// </summary>
    public Task<bool> VerifyAdapterAsync(byte[] localAddress)
    {
        return _service.CallAsync(false, radio => radio.SetComMacAddressAsync(localAddress));
    }

    public Task<string> GetProductNameAsync()
    {
        return _service.CallAsync(string.Empty, radio => radio.GetAdvertisingNameAsync());
    }

    public void Dispose()
    {
        _service.Dispose();
    }

    #endregion
}
