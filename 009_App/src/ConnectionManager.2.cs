using System.Net.NetworkInformation;
using Zaltaria.NLogger;

/// <summary>
/// The connection manager's answers to the discovery manager's events, and its lookups.
/// </summary>
public sealed partial class ConnectionManager
{
    /// <summary>A scan still running after this time is stopped.</summary>
    private static readonly TimeSpan ScanTimeout = TimeSpan.FromMinutes(1);

    private CancellationTokenSource? _scanTimeoutSource;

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
    private void OnDeviceAdded(object? sender, DeviceAddressEventArgs e)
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
    /// A scan gives the radio the computer's address, lists the paired hosts again and stops
    /// after ScanTimeout unless it ends before.
    /// </summary>
    private void OnScanningStarted(object? sender, EventArgs e)
    {
        _scanTimeoutSource = new CancellationTokenSource(ScanTimeout);
        _scanTimeoutSource.Token.Register(() => _ = StopScanAsync());
        _ = VerifyAdapterAsync();
        _ = ResetDiscoveryAsync();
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
    /// The stored hosts are tracked as soon as the radio is available.
    /// </summary>
    private void OnAdapterEnabled(object? sender, EventArgs e)
    {
        LoadStoredDevices();
    }

    private void OnAdapterDisabled(object? sender, EventArgs e)
    {
        UpdateConnectionStatus();
    }

    #endregion

    #region Helpers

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
