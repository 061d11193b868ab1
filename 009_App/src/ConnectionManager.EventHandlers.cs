using System.Net.NetworkInformation;
using Zaltaria.NLogger;

/// <summary>
/// The connection manager's answers to the discovery manager's events, its lookups, and the
/// device menu's commands.
/// </summary>
public sealed partial class ConnectionManager : IConnectionManager
{
    /// <summary>A discovery still running after this time is ended by stopping the scan.</summary>
    private static readonly TimeSpan ScanTimeout = TimeSpan.FromMinutes(1);

    private CancellationTokenSource? _scanTimeoutSource;

    /// <summary>A discovery has started (the start's first).</summary>
    private bool _hasDiscoveryStarted;

    #region ConnectionService

    public event EventHandler? Connected;
    public event EventHandler? Disconnected;
    public event EventHandler? ConnectionFailed;

    /// <summary>
    /// Disconnects every connected host.
    /// </summary>
    public Task DisconnectAsync()
    {
        return Task.WhenAll(_discoveredDevices.Where(x => x.IsConnected).ToList().Select(HandleDeviceDisconnectionAsync));
    }

    #endregion

    #region IConnectionManager

    /// <summary>A host is connected.</summary>
    event EventHandler IConnectionManager.DisplayDetected
    {
        add => Connected += value;
        remove => Connected -= value;
    }

    event EventHandler<DeviceEventArgs> IConnectionManager.DisplayListChanged
    {
        add => DeviceConnectionChanged += value;
        remove => DeviceConnectionChanged -= value;
    }

    /// <summary>
    /// The discovery the start runs is over. A listener that comes once it is (the device menu,
    /// made after the manager whose start may end at once) hears of it when it subscribes.
    /// </summary>
    event EventHandler IConnectionManager.BootSyncCompleted
    {
        add
        {
            DiscoveryFinished += value;
            if (_hasDiscoveryStarted && !_isDiscoveryActive)
            {
                value(this, EventArgs.Empty);
            }
        }

        remove => DiscoveryFinished -= value;
    }

    /// <summary>No host is connected.</summary>
    event EventHandler IConnectionManager.DisplayOffline
    {
        add => Disconnected += value;
        remove => Disconnected -= value;
    }

    public IEnumerable<IBluetoothDevice> GetDevices()
    {
        return GetTrackedDevices().OfType<IBluetoothDevice>();
    }

    public IEnumerable<IBluetoothDevice> GetConnectedDevices()
    {
        return GetTrackedDevices().Where(x => x.IsConnected).OfType<IBluetoothDevice>();
    }

    Task<bool> IConnectionManager.ConnectAsync(IBluetoothDevice device)
    {
        return ConnectDeviceAsync((BluetoothDevice2)device);
    }

    Task<bool> IConnectionManager.RemoveDeviceAsync(IBluetoothDevice device)
    {
        return RemoveDeviceAsync((BluetoothDevice2)device);
    }

    /// <summary>
    /// Disconnects the host; true when it is no longer connected.
    /// </summary>
    public async Task<bool> EjectAsync(IBluetoothDevice device)
    {
        BluetoothDevice2 host = (BluetoothDevice2)device;
        await DisconnectDeviceAsync(host);
        return !host.IsConnected;
    }

    /// <summary>
    /// The host leaves the list and the history; the radio keeps its pairing.
    /// </summary>
    public void Unregister(IBluetoothDevice device)
    {
        BluetoothDevice2 host = (BluetoothDevice2)device;
        _discoveredDevices.Remove(host);
        _deviceHistory.Remove(host.BluetoothAddressAsBytes);
        DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Removed, host));
    }

    public void ClearDevices()
    {
        GetDevices().ToList().ForEach(Unregister);
    }

    public void DisconnectAll()
    {
        _ = DisconnectAsync();
    }

    #endregion

    #region Event handlers

    private void OnDeviceConnected(object? sender, MacAddressEventArgs e)
    {
        // A host that paired while scanning joins the history; a tracked one is connected.
        if (_pendingConnections.TryGetValue(e.Id, out BluetoothDevice2? device))
        {
            _ = UpdateDeviceHistoryAsync(device, e.Id);
            return;
        }

        HandleResult(e);
    }

    private void OnDeviceDisconnected(object? sender, MacAddressEventArgs3 e)
    {
        BluetoothDevice2? device = GetDevice(e.GetAddressBytes());
        if (device != null)
        {
            device.IsConnected = false;
            device.IsActive = false;
            DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Disconnected, device));
        }

        UpdateConnectionStatus();
    }

    /// <summary>
    /// A host whose pairing failed leaves the list until it pairs again; its record stays.
    /// </summary>
    private void OnDeviceRemoved(object? sender, MacAddressEventArgs2 e)
    {
        BluetoothDevice2? device = GetDevice(e.GetAddressBytes());
        if (device != null)
        {
            _discoveredDevices.Remove(device);
            DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Unpaired, device));
        }
    }

    /// <summary>
    /// A new host that paired while scanning waits for its connection.
    /// </summary>
    private void OnDevicePaired(object? sender, MacAddressEventArgs e)
    {
        if (GetDevice(e.GetAddressBytes()) == null)
        {
            _pendingConnections[e.Id] = new BluetoothDevice3 { BluetoothAddressAsBytes = e.GetAddressBytes(), Name = e.Name };
        }
    }

    /// <summary>
    /// The radio gave the computer's own Bluetooth address.
    /// </summary>
    private void OnLocalAddressReceived(object? sender, DeviceAddressEventArgs e)
    {
        _localAddress = e.GetAddressBytes();
    }

    /// <summary>
    /// The active host left its place.
    /// </summary>
    private void OnDeviceUpdated(object? sender, MacAddressEventArgs2 e)
    {
        BluetoothDevice2? device = GetDevice(e.GetAddressBytes());
        if (device != null)
        {
            device.IsActive = false;
            DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Updated, device));
        }
    }

    /// <summary>
    /// A paired host the radio listed is tracked once per discovery.
    /// </summary>
    private void OnDeviceFound(object? sender, DeviceFoundEventArgs e)
    {
        if (!_seenDeviceNames.Contains(e.Name))
        {
            _ = AddNewDeviceToHistoryAsync(e.Name, e.Address);
        }
    }

    private void OnDeviceNameChanged(object? sender, DeviceNameEventArgs e)
    {
        BluetoothDevice2? device = GetDevice(e.GetAddressBytes());
        if (device != null)
        {
            device.Name = e.Name;
            _deviceHistory.Add(new MacAddress(e.GetAddressBytes(), e.Name));
            DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Updated, device));
        }
    }

    /// <summary>
    /// A scan gives the radio the computer's address and runs a discovery.
    /// </summary>
    private void OnScanningStarted(object? sender, EventArgs e)
    {
        _ = VerifyAdapterAsync();
        StartDiscovery();
    }

    private void OnScanningStopped(object? sender, EventArgs e)
    {
        _ = FinishDiscoveryAsync();
    }

    private void OnDiscoveryFinished(object? sender, EventArgs e)
    {
        if (_discoveredDevices.Count == 0)
        {
            NoDeviceFound?.Invoke(this, EventArgs.Empty);
        }

        _ = FinishDiscoveryAsync();
    }

    private void OnStatusChanged(object? sender, StatusArgs e)
    {
        NLogger.Warn("Bluetooth connection error reported by the radio");
        ConnectionFailed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The start's discovery runs as soon as the radio is available.
    /// </summary>
    private void OnAdapterEnabled(object? sender, EventArgs e)
    {
        StartDiscovery();
    }

    private void OnAdapterDisabled(object? sender, EventArgs e)
    {
        UpdateConnectionStatus();
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Lists the hosts again: the radio's, with the stored ones beside them. The discovery ends
    /// when the radio's scan does, or after ScanTimeout.
    /// </summary>
    private void StartDiscovery()
    {
        _scanTimeoutSource = new CancellationTokenSource(ScanTimeout);
        _scanTimeoutSource.Token.Register(() => _ = StopScanAsync());
        _ = ResetDiscoveryAsync();
        // Set after the reset has begun, which tells the start's discovery by it.
        _hasDiscoveryStarted = true;
        LoadStoredDevices();
    }

    /// <summary>
    /// A connection result connects the tracked host and makes it the active one. The callers of
    /// the disconnection and removal results update their device themselves.
    /// </summary>
    private void HandleResult(EventArgs result)
    {
        if (result is MacAddressEventArgs connection && GetDevice(connection.GetAddressBytes()) is BluetoothDevice2 device)
        {
            device.IsConnected = true;
            _ = ActivateDeviceAsync(device);
        }
    }

    private BluetoothDevice2? GetDevice(byte[] address)
    {
        return _discoveredDevices.FirstOrDefault(x => x.BluetoothAddressAsBytes.SequenceEqual(address));
    }

    private MacAddress? FindStoredRecord(byte[] address)
    {
        return _deviceHistory.GetAll().FirstOrDefault(record => record.GetAddressBytes().SequenceEqual(address));
    }

    private List<BluetoothDevice2> GetTrackedDevices()
    {
        return _discoveredDevices.ToList();
    }

    /// <summary>
    /// Tracks the stored hosts not tracked yet, not connected.
    /// </summary>
    private void LoadStoredDevices()
    {
        foreach (MacAddress record in _deviceHistory.GetAll().Where(record => GetDevice(record.GetAddressBytes()) == null))
        {
            _discoveredDevices.Add(new BluetoothDevice3
            {
                BluetoothAddressAsBytes = record.GetAddressBytes(),
                Name = record.Name,
                LastConnectionInSeconds = record.GetLastConnection(),
            });
        }
    }

    /// <summary>
    /// The most recently connected hosts come first.
    /// </summary>
    private void RefreshDeviceList()
    {
        _discoveredDevices.Sort((a, b) => b.LastConnectionInSeconds.CompareTo(a.LastConnectionInSeconds));
    }

    /// <summary>
    /// Tells the listeners whether a host is connected.
    /// </summary>
    private void UpdateConnectionStatus()
    {
        (_discoveredDevices.Any(x => x.IsConnected) ? Connected : Disconnected)?.Invoke(this, EventArgs.Empty);
        TerminalServiceState?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The computer's Bluetooth adapter shows as a network interface (its personal area network),
    /// with the adapter's address; six zero bytes when there is none.
    /// </summary>
    private static byte[] GetLocalBluetoothAddress()
    {
        NetworkInterface? adapter = NetworkInterface.GetAllNetworkInterfaces()
            .FirstOrDefault(item => item.Description.Contains("Bluetooth", StringComparison.OrdinalIgnoreCase));
        return adapter?.GetPhysicalAddress().GetAddressBytes() ?? new byte[6];
    }

    /// <summary>
    /// Disposing the source stops its timer, so the scan is not stopped by it.
    /// </summary>
    private void CancelScanTimeout()
    {
        _scanTimeoutSource?.Dispose();
        _scanTimeoutSource = null;
    }

    private Task HandleDeviceDisconnectionAsync(BluetoothDevice2 device)
    {
        return DisconnectDeviceAsync(device);
    }

    #endregion
}
