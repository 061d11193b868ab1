/*
 * Keeps a list of Bluetooth devices and a stored device history, capped at MAX_STORED_DEVICES
 * records, in step with a discovery manager whose events the constructor subscribes to and Dispose
 * unsubscribes from. Construction starts InitializeAsync without awaiting it, and that method
 * either loads stored devices and reports discovery finished, or reconnects stored devices,
 * depending on the auto-connect setting. ConnectDeviceAsync, RemoveDeviceAsync and
 * DisconnectDeviceAsync change local state only when the manager returns a non-null result. A
 * shared cancellation source lets StartScanAsync abort a running stored-device reconnect, and
 * StopScanAsync or the end of discovery starts one again. Changes reach listeners through
 * DeviceConnectionChanged.
 */
using App.Views;
using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;

/// <summary>
/// Manages Bluetooth device discovery, connections and the stored device history.
/// </summary>
public sealed partial class ConnectionManager : ConnectionService, IDisposable
{
    #region Fields

    /// <summary>
    /// Cap on history records. It is checked only after a record has been added, so the store can
    /// exceed it by one before a record is removed.
    /// </summary>
    private const int MAX_STORED_DEVICES = 20;
    /// <summary>
    /// Used as two different limits. ConnectDeviceAsync refuses once this many tracked devices are
    /// connected, and ConnectStoredDevicesAsync stops after this many successful reconnects.
    /// </summary>
    private const int MAX_CONCURRENT_ATTEMPTS = 5;

    private readonly IDialogService _dialogService;
    private readonly BluetoothDiscoveryManager _discoveryManager;
    private readonly DeviceStore _deviceHistory;
    private readonly AppSettings _settings;

    private bool _isDisposed;
    private bool _isDiscoveryActive;
    private bool _isConnecting;

    private readonly List<BluetoothDevice2> _discoveredDevices = [];
    /// <summary>
    /// Keyed by connection id. UpdateDeviceHistoryAsync drops an entry once that connection has
    /// been recorded as connected.
    /// </summary>
    private readonly Dictionary<uint, BluetoothDevice2> _pendingConnections = [];
    /// <summary>
    /// Names added by AddNewDeviceToHistoryAsync and cleared on each discovery reset, so it only
    /// holds names from the current discovery round.
    /// </summary>
    private readonly HashSet<string> _seenDeviceNames = [];

    private string _productNameDevice = string.Empty;
    /// <summary>
    /// Six zero bytes until InitializeAsync replaces it with the adapter address.
    /// VerifyAdapterAsync passes whatever value it holds at the time.
    /// </summary>
    private byte[] _localAddress = new byte[6];

    /// <summary>
    /// Shared by StartScanAsync, which cancels it, by ConnectStoredDevicesAsync, which replaces it
    /// once cancelled and disposes it on cancellation, by WaitForConnectionValidationAsync, which
    /// uses its token, and by StopScanAsync, which checks it.
    /// </summary>
    private CancellationTokenSource _pairingCancellationSource = new();

    #endregion

    #region Events

    /// <summary>
    /// Carries a DeviceDescriptor (Paired, Connected, Disconnected or Removed) together with the
    /// affected device.
    /// </summary>
    public event EventHandler<DeviceEventArgs>? DeviceConnectionChanged;
    public event EventHandler? NoDeviceFound;
    public event EventHandler? DiscoveryFinished;
    public event EventHandler? TerminalServiceState;

    #endregion

    #region Constructor

    public ConnectionManager(
        IDialogService dialogService,
        BluetoothDiscoveryManager discoveryManager,
        DeviceStore deviceHistory,
        AppSettings settings)
    {
        _dialogService = dialogService;
        _discoveryManager = discoveryManager;
        _deviceHistory = deviceHistory;
        _settings = settings;

        // These subscriptions must match the unsubscriptions in Dispose one for one, or handlers
        // would keep this instance reachable from the discovery manager.
        _discoveryManager.DeviceConnected += OnDeviceConnected;
        _discoveryManager.DeviceDisconnected += OnDeviceDisconnected;
        _discoveryManager.DeviceRemoved += OnDeviceRemoved;
        _discoveryManager.DevicePaired += OnDevicePaired;
        _discoveryManager.LocalAddressReceived += OnLocalAddressReceived;
        _discoveryManager.DeviceUpdated += OnDeviceUpdated;
        _discoveryManager.DeviceFound += OnDeviceFound;
        _discoveryManager.DeviceNameChanged += OnDeviceNameChanged;
        _discoveryManager.ScanningStarted += OnScanningStarted;
        _discoveryManager.ScanningStopped += OnScanningStopped;
        _discoveryManager.DiscoveryFinished += OnDiscoveryFinished;
        _discoveryManager.StatusChanged += OnStatusChanged;
        _discoveryManager.AdapterEnabled += OnAdapterEnabled;
        _discoveryManager.AdapterDisabled += OnAdapterDisabled;

        // Runs without being awaited, so the constructor returns before the adapter check
        // finishes. InitializeAsync catches its own exceptions, so none go unobserved.
        _ = InitializeAsync();
    }

    #endregion

    #region Public Methods

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        // Set before any cleanup, so a second call, even one made while cleanup is still running,
        // returns at once.
        _isDisposed = true;

        try
        {
            NLogger.Debug("Disposing BluetoothMonitoringService");

            // Clean up all connections on shutdown
            try
            {
                List<BluetoothDevice2> connectedDevices = _discoveredDevices.Where(x => x.IsConnected).ToList();
                // WaitAll blocks this thread for at most two seconds and then continues whether or
                // not every disconnection has finished. Exceptions from the disconnections are
                // caught below.
                if (connectedDevices.Any())
                {
                    NLogger.Debug($"Cleaning up {connectedDevices.Count} active connections");

                    // Wait for all disconnections to complete
                    Task.WaitAll(connectedDevices.Select(device => HandleDeviceDisconnectionAsync(device)).ToArray(), TimeSpan.FromSeconds(2));
                }
            }
            catch (Exception ex)
            {
                NLogger.Warn($"Error cleaning up connections: {ex.Message}");
            }

            // Runs while handlers are still attached, before the manager is detached and disposed.
            UpdateConnectionStatus();

            _discoveryManager.DevicePaired -= OnDevicePaired;
            _discoveryManager.DeviceConnected -= OnDeviceConnected;
            _discoveryManager.DeviceDisconnected -= OnDeviceDisconnected;
            _discoveryManager.DeviceRemoved -= OnDeviceRemoved;
            _discoveryManager.LocalAddressReceived -= OnLocalAddressReceived;
            _discoveryManager.DeviceUpdated -= OnDeviceUpdated;
            _discoveryManager.DeviceFound -= OnDeviceFound;
            _discoveryManager.DeviceNameChanged -= OnDeviceNameChanged;
            _discoveryManager.ScanningStarted -= OnScanningStarted;
            _discoveryManager.ScanningStopped -= OnScanningStopped;
            _discoveryManager.DiscoveryFinished -= OnDiscoveryFinished;
            _discoveryManager.StatusChanged -= OnStatusChanged;
            _discoveryManager.AdapterEnabled -= OnAdapterEnabled;
            _discoveryManager.AdapterDisabled -= OnAdapterDisabled;

            _discoveryManager.Dispose();
        }
        finally
        {
            // Runs in finally, so the device list is emptied even if unsubscribing or disposing
            // the manager throws.
            _discoveredDevices.Clear();
            GC.SuppressFinalize(this);
        }
    }

    public async Task StopScanAsync()
    {
        NLogger.Debug("Stopping device scan");
        await _discoveryManager.StopScanAsync();

        // The source is cancelled only when StartScanAsync interrupted a stored-device reconnect.
        // In that case the reconnect is started again once scanning stops.
        if (_pairingCancellationSource.IsCancellationRequested)
        {
            await ConnectStoredDevicesAsync();
        }
    }

    public async Task StartScanAsync()
    {
        NLogger.Debug("Starting device scan");

        try
        {
            // Refuses while a discovery round is still open. FinishDiscoveryAsync or
            // InitializeAsync clears this flag.
            if (_isDiscoveryActive)
            {
                _dialogService.ShowGenericMessageBox(ResourceStrings.GetLocalizedText21());
                return;
            }

            if (_isConnecting)
            {
                // Cancelling completes the delay inside WaitForConnectionValidationAsync, which
                // makes ConnectStoredDevicesAsync end through its cancellation catch.
                _pairingCancellationSource.Cancel(true);
                await _discoveryManager.StopScanAsync();
            }

            await _discoveryManager.StartScanAsync();
        }
        catch (Exception ex)
        {
            NLogger.Error("Error starting device scan", ex);
            _dialogService.ShowGenericMessageBox(ResourceStrings.GetLocalizedText15());
        }
    }

    public async Task<bool> RemoveDeviceAsync(BluetoothDevice2 device)
    {
        // On a null result nothing local changes and the method returns false.
        DeviceAddressEventArgs? result = await _discoveryManager.RemoveDeviceAsync(device.BluetoothAddressAsBytes);
        if (result != null)
        {
            HandleResult(result);
            _deviceHistory.Remove(device.BluetoothAddressAsBytes);
            _discoveredDevices.Remove(device);
            DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Removed, device));
        }

        return result != null;
    }

    public async Task<bool> ConnectDeviceAsync(BluetoothDevice2 device)
    {
        try
        {
            // With 5 tracked devices already connected, this returns false without calling the
            // manager. With 4 connected, the attempt goes ahead.
            if (_discoveredDevices.Count(d => d.IsConnected) >= MAX_CONCURRENT_ATTEMPTS)
            {
                return false;
            }

            MacAddressEventArgs? result = await _discoveryManager.ConnectAsync(device.BluetoothAddressAsBytes);
            if (result != null)
            {
                HandleResult(result);
                NLogger.Info("Device connected: " + device.Name + " - " + device.MacAddressString);
                device.SetLastConnectionInSeconds();
                // Updates history in two steps: first the record is processed, then it is marked
                // as recent.
                _deviceHistory.ProcessDevicesRecord(device.BluetoothAddressAsBytes);
                _deviceHistory.MarkAsRecent(device.BluetoothAddressAsBytes);
            }

            return result != null;
        }
        catch (Exception ex)
        {
            NLogger.Error("Error connecting to device", ex);
            return false;
        }
    }

    public async Task ReconnectAsync()
    {
        await ConnectStoredDevicesAsync();
    }

    public async Task<string?> GetProductNameAsync()
    {
        try
        {
            string productName = await _discoveryManager.GetProductNameAsync();
            // An empty name is returned to the caller but does not overwrite the cached name. Null
            // is returned only when an exception occurs.
            if (!string.IsNullOrEmpty(productName))
            {
                _productNameDevice = productName;
            }

            return productName;
        }
        catch (Exception ex)
        {
            NLogger.Error("Error reading device name", ex);
            _dialogService.ShowGenericMessageBox(ResourceStrings.GetLocalizedText19());
            return null;
        }
    }

    #endregion

    #region Private Methods

    private async Task AddNewDeviceToHistoryAsync(string deviceName, MacAddressEventArgs2 args)
    {
        _seenDeviceNames.Add(deviceName);

        // A stored record supplies the name and last-connection time. Without one, a placeholder
        // record named "Unknown Device" is added to history first.
        MacAddress? storedRecord = FindStoredRecord(args.GetAddressBytes());
        string productName;
        if (storedRecord != null)
        {
            productName = storedRecord.Name;
        }
        else
        {
            productName = "Unknown Device";
            MacAddress deviceHistoryRecord = new(args.GetAddressBytes(), productName);
            _deviceHistory.Add(deviceHistoryRecord);
        }

        // Create if not exist
        if (GetDevice(args.GetAddressBytes()) == null)
        {
            // Added only when no tracked device has this address, so a repeated report neither
            // duplicates the device nor raises Paired again.
            BluetoothDevice3 fetched = new()
            {
                BluetoothAddressAsBytes = args.GetAddressBytes(),
                Name = productName,
                IsConnected = false,
                IsActive = false,
                LastConnectionInSeconds = storedRecord?.GetLastConnection() ?? DateTime.Now,
            };

            NLogger.Info("Adding new device: " + fetched.Name);
            _discoveredDevices.Add(fetched);
            DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Paired, fetched));
        }

        // The check is strict, so the store briefly holds 21 records and one removal brings it
        // back to 20. The record just added is excluded, so it cannot be the one removed.
        if (_deviceHistory.GetDeviceCount() > MAX_STORED_DEVICES)
        {
            await RemoveExcessStoredDeviceAsync(args.GetAddressBytes());
        }
    }

    private async Task ResetDiscoveryAsync()
    {
        try
        {
            NLogger.Info("Starting device discovery");
            // The device list and seen names are cleared before the manager reset runs, so they
            // stay empty even if the reset throws. Any exception is only logged.
            _discoveredDevices.Clear();
            // Set before the reset call, so StartScanAsync refuses and FinishDiscoveryAsync
            // proceeds even if the reset fails. The start's discovery (none has started before it)
            // with auto-connect off is never active: InitializeAsync reports it finished, and its
            // end reconnects nothing, however early it comes.
            _isDiscoveryActive = _hasDiscoveryStarted || !_settings.IsAutoConnectDisabled();
            _seenDeviceNames.Clear();
            await _discoveryManager.ResetDiscoveryAsync();
            UpdateConnectionStatus();
        }
        catch (Exception ex)
        {
            NLogger.Error("Failed to start device discovery: " + ex.Message, null);
        }
    }

    private async Task UpdateDeviceHistoryAsync(BluetoothDevice2 device, uint connectionId)
    {
        // The device is appended to the list without checking for an existing entry with the same
        // address.
        device.IsConnected = true;
        device.SetLastConnection(DateTime.Now);
        device.SetLastConnectionInSeconds();

        _discoveredDevices.Add(device);
        _pendingConnections.Remove(connectionId);

        MacAddress deviceHistoryRecord = new(device.BluetoothAddressAsBytes, device.Name);
        _deviceHistory.Add(deviceHistoryRecord);
        // History is trimmed before Connected is raised, so listeners see the history already
        // within its cap.
        _deviceHistory.ProcessDevicesRecord(device.BluetoothAddressAsBytes);

        if (_deviceHistory.GetDeviceCount() > MAX_STORED_DEVICES)
        {
            await RemoveExcessStoredDeviceAsync(device.BluetoothAddressAsBytes);
        }

        DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Connected, device));
        RefreshDeviceList();
        // Closes a dialog with false as the last step, after the list has been refreshed.
        await _dialogService.CloseDialog(false);
    }

    private async Task ConnectStoredDevicesAsync()
    {
        // Guards against running twice at once. The flag is set only after candidates are found,
        // so an empty history returns without setting it.
        if (_isConnecting)
        {
            NLogger.Warn("Connection to stored devices already in progress");
            return;
        }

        try
        {
            List<MacAddress> storedRecords = _deviceHistory.GetReconnectCandidates();
            int processCount = 0;
            if (storedRecords.Count == 0)
            {
                return;
            }

            NLogger.Info($"Connecting to stored devices, count: {storedRecords.Count}");

            // A source left cancelled by StartScanAsync would end the first wait at once, so a
            // fresh one is created here.
            if (_pairingCancellationSource.IsCancellationRequested)
            {
                _pairingCancellationSource = new CancellationTokenSource();
            }

            _isConnecting = true;

            // Only successful connections count toward the limit. For example, with 8 candidates
            // where the first 3 fail, the loop tries all 8 unless 5 succeed first.
            foreach (MacAddress storedRecord in storedRecords)
            {
                if (processCount >= MAX_CONCURRENT_ATTEMPTS)
                {
                    break;
                }

                BluetoothDevice2? device = GetDevice(storedRecord.GetAddressBytes());
                if (device == null)
                {
                    NLogger.Warn("CONNECTING: Device not found in device list");
                    continue;
                }

                // A device that is already connected is disconnected first, so every candidate
                // goes through a fresh connect that is checked within 10 seconds.
                if (device.IsConnected)
                {
                    await DisconnectDeviceAsync(device);
                }

                NLogger.Info("Attempting to connect to device: " + device.Name);
                if (await WaitForConnectionValidationAsync(device, 10))
                {
                    processCount++;
                }
            }
        }
        catch (OperationCanceledException)
        {
            _pairingCancellationSource.Dispose();
            NLogger.Info("Connection to stored devices cancelled");
        }
        catch (Exception ex)
        {
            NLogger.Error("Error connecting to stored devices", ex);
        }

        // Both catch blocks fall through to this line, so the flag is cleared after success,
        // cancellation or error.
        _isConnecting = false;
    }

    private async Task VerifyAdapterAsync()
    {
        // On failure the user sees a message. The caller gets no result either way.
        if (!await _discoveryManager.VerifyAdapterAsync(_localAddress))
        {
            NLogger.Error("Bluetooth adapter could not be verified", null);
            _dialogService.ShowGenericMessageBox(ResourceStrings.GetLocalizedText18());
            return;
        }

        NLogger.Debug("Bluetooth adapter verified");
    }

    private async Task CheckForceRemoveLastInactiveAsync()
    {
        // Acts only above 5. With 6 connected but inactive devices, the one with the smallest
        // LastConnectionInSeconds is disconnected. Each call disconnects at most one device.
        if (_discoveredDevices.Count(d => d.IsConnected && !d.IsActive) <= 5)
        {
            return;
        }

        NLogger.Debug("Too many inactive connections, disconnecting the oldest one");

        BluetoothDevice2? oldestInactiveDevice = GetTrackedDevices()
            .Where(d => d.IsConnected && !d.IsActive)
            .OrderBy(d => d.LastConnectionInSeconds)
            .FirstOrDefault();

        if (oldestInactiveDevice != null)
        {
            await DisconnectDeviceAsync(oldestInactiveDevice);
        }
    }

    private async Task FinishDiscoveryAsync()
    {
        // Makes repeated finish signals harmless. Only the first one after discovery became active
        // does the work below.
        if (!_isDiscoveryActive)
        {
            return;
        }

        CancelScanTimeout();
        await _discoveryManager.CompleteDiscoveryAsync();
        // The flag is cleared before DiscoveryFinished is raised, so listeners can start a new
        // scan without StartScanAsync refusing it.
        _isDiscoveryActive = false;
        DiscoveryFinished?.Invoke(this, EventArgs.Empty);
        await ConnectStoredDevicesAsync();
    }

    private async Task RemoveExcessStoredDeviceAsync(byte[]? excludedAddress)
    {
        NLogger.Warn($"Maximum of {MAX_STORED_DEVICES} stored devices reached, removing the oldest one");

        List<MacAddress> storedRecords = _deviceHistory.GetAll();
        // The excluded address keeps the record just added or connected from being picked. With a
        // null address, every record is a candidate.
        IEnumerable<MacAddress> candidates = excludedAddress != null
            ? storedRecords.Where(record => !record.GetAddressBytes().SequenceEqual(excludedAddress))
            : storedRecords.AsEnumerable();

        // Picks the record with the highest Index among the candidates. An empty candidate list
        // removes nothing.
        MacAddress? oldestRecord = candidates.OrderByDescending(record => record.Index).FirstOrDefault();
        if (oldestRecord == null)
        {
            return;
        }

        NLogger.Info($"Removing stored device {oldestRecord.Name} ({oldestRecord.MacAddressString})");
        // The result of the manager call is not checked. The record is dropped from history and
        // the device list regardless.
        await _discoveryManager.RemoveDeviceAsync(oldestRecord.GetAddressBytes());
        _deviceHistory.Remove(oldestRecord.GetAddressBytes());

        BluetoothDevice2? device = GetDevice(oldestRecord.GetAddressBytes());
        if (device != null)
        {
            _discoveredDevices.Remove(device);
            DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Removed, device));
        }
    }

    private async Task<bool> WaitForConnectionValidationAsync(BluetoothDevice2 device, int timeSeconds)
    {
        try
        {
            Task<MacAddressEventArgs> waitingForConnection = _discoveryManager.ConnectAsync(device.BluetoothAddressAsBytes);
            // Races the connect call against a delay. WhenAny does not throw when the delay is
            // cancelled, so cancellation is checked explicitly on the next line.
            Task<Task> racingTask = Task.WhenAny(waitingForConnection, Task.Delay(TimeSpan.FromSeconds(timeSeconds), _pairingCancellationSource.Token));
            Task completed = await racingTask;

            if (_pairingCancellationSource.IsCancellationRequested)
            {
                // Rethrown as cancellation, and the exception filter below lets it reach
                // ConnectStoredDevicesAsync instead of turning it into false.
                throw new OperationCanceledException(_pairingCancellationSource.Token);
            }

            if (completed == waitingForConnection)
            {
                MacAddressEventArgs? result = await waitingForConnection;
                if (result == null)
                {
                    return false;
                }

                HandleResult(result);
                return true;
            }

            // When the delay wins, for example after 10 seconds, this returns false. The connect
            // task is left running and its result is never read.
            NLogger.Warn($"Device connection validation timeout after {timeSeconds}s for device {device.Name}");
            return false;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            NLogger.Error("Error waiting for device validation", ex);
            return false;
        }
    }

    private async Task ActivateDeviceAsync(BluetoothDevice2 device)
    {
        try
        {
            bool isActivated = await _discoveryManager.SetActiveDeviceAsync(device.BluetoothAddressAsBytes);
            NLogger.Info($"Activating device {device.Name} - {device.MacAddressString} | Success: {isActivated}");

            if (isActivated)
            {
                // Exactly one tracked device, the same instance as the argument, ends up marked
                // active. Another object with the same address is cleared.
                foreach (BluetoothDevice2 item in _discoveredDevices)
                {
                    item.IsActive = ReferenceEquals(item, device);
                }

                device.SetLastConnectionInSeconds();
                _deviceHistory.SetActive(device.BluetoothAddressAsBytes);
                DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Connected, device));
                // Not awaited. Activation can leave more than 5 connected inactive devices, and
                // this check trims one of them.
                _ = CheckForceRemoveLastInactiveAsync();
            }
            else
            {
                NLogger.Error("Failed to activate device: " + device.Name, null);
                // A failed activation leaves the IsActive flags unchanged and only refreshes
                // status.
                UpdateConnectionStatus();
            }
        }
        catch (Exception ex)
        {
            NLogger.Error("Error activating device", ex);
            _dialogService.ShowGenericMessageBox(ResourceStrings.GetLocalizedText09());
        }
    }

    private async Task DisconnectDeviceAsync(BluetoothDevice2 device)
    {
        // On a null result the device keeps its connected and active flags and no event is raised.
        MacAddressEventArgs3? result = await _discoveryManager.DisconnectAsync(device.BluetoothAddressAsBytes);
        if (result != null)
        {
            HandleResult(result);
            device.IsConnected = false;
            device.IsActive = false;
            DeviceConnectionChanged?.Invoke(this, new(DeviceDescriptor.Disconnected, device));
        }
    }

    private async Task InitializeAsync()
    {
        try
        {
            // When the adapter is unavailable, this returns without loading stored devices or
            // raising DiscoveryFinished.
            if (!await _discoveryManager.IsAdapterAvailableAsync())
            {
                NLogger.Error("Bluetooth adapter is not available", null);
                return;
            }

            _localAddress = GetLocalBluetoothAddress();

            if (_settings.IsAutoConnectDisabled())
            {
                NLogger.Info("Automatic reconnection is disabled");
                // With auto-connect off, stored devices are loaded but not connected, and
                // discovery is reported finished straight away.
                LoadStoredDevices();
                _isDiscoveryActive = false;
                DiscoveryFinished?.Invoke(this, EventArgs.Empty);
                return;
            }

            await ReconnectAsync();
            UpdateConnectionStatus();
        }
        catch (Exception ex)
        {
            // The same localized text plus the exception message is both logged and shown to the
            // user.
            string message = ResourceStrings.GetLocalizedText17();
            NLogger.Error(message + ": " + ex.Message, null);
            _dialogService.ShowGenericMessageBox(message + ": " + ex.Message);
        }
    }

    #endregion
}
