using Zaltaria.NLogger;
using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Events;
using STM32Communications.HidInterface.Interfaces;

/// <summary>
/// The radio's broadcasts as events, and the calls to the radio through the link checks
/// </summary>
public sealed partial class TSNLNRFLocalConnectionsService
{
    #region Events

    public event EventHandler<StatusArgs> StatusChanged
    {
        add => connectionError += value;
        remove => connectionError -= value;
    }

    /// <summary>A host connected</summary>
    public event EventHandler<MacAddressEventArgs> DeviceConnected
    {
        add => deviceConnected += value;
        remove => deviceConnected -= value;
    }

    /// <summary>A host disconnected</summary>
    public event EventHandler<MacAddressEventArgs3> DeviceDisconnected
    {
        add => deviceDisconnected += value;
        remove => deviceDisconnected -= value;
    }

    /// <summary>A new host paired</summary>
    public event EventHandler<MacAddressEventArgs>? DevicePaired;

    /// <summary>A host's pairing failed</summary>
    public event EventHandler<MacAddressEventArgs2> DeviceRemoved
    {
        add => deviceRemoved += value;
        remove => deviceRemoved -= value;
    }

    /// <summary>The active host left its place</summary>
    public event EventHandler<MacAddressEventArgs2> DeviceUpdated
    {
        add => deviceUpdated += value;
        remove => deviceUpdated -= value;
    }

    /// <summary>The radio listed one of its paired hosts</summary>
    public event EventHandler<DeviceFoundEventArgs> DeviceFound
    {
        add => deviceFound += value;
        remove => deviceFound -= value;
    }

    public event EventHandler<DeviceNameEventArgs> DeviceNameReceived
    {
        add => deviceNameReceived += value;
        remove => deviceNameReceived -= value;
    }

    /// <summary>The radio gave the computer's address</summary>
    public event EventHandler<DeviceAddressEventArgs> DeviceAddressReceived
    {
        add => deviceAddressReceived += value;
        remove => deviceAddressReceived -= value;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Runs a call on the radio, or answers failValue when the link is not valid
    /// </summary>
    public Task<T> CallAsync<T>(T failValue, Func<IBluetoothHidProtobuf, Task<T>> call)
    {
        return WrapCall(failValue, () => call(_blehidProto));
    }

    /// <summary>
    /// Runs a call on the radio once the service is initialized and while the link is valid
    /// </summary>
    public Task RunAsync(Func<IBluetoothHidProtobuf, Task> call)
    {
        return WrapCallForInitializedAndActiveStateAsync(() => call(_blehidProto));
    }

    #endregion

    #region Handlers

    private void OnBroadcastMessageReceived(object? sender, NRFBLEConnectionMessageEventArgs e)
    {
        // A failure broadcast (such as NRF_BLE_CONN_ERROR) carries no message.
        NRFBLEConnectionMessage? message = e.Message;
        if (message == null)
        {
            connectionError?.Invoke(this, new StatusArgs(e.Error?.Message ?? string.Empty));
            return;
        }

        byte[] mac = message.MacAddress;
        switch (message.CommandID)
        {
            case NRFBleConnCommands.CONN_CONNECTED:
                deviceConnected?.Invoke(this, new MacAddressEventArgs(mac, message.Name, message.Id));
                break;
            case NRFBleConnCommands.CONN_DISCONNECTED:
                deviceDisconnected?.Invoke(this, new MacAddressEventArgs3(mac));
                break;
            case NRFBleConnCommands.PAIRING_SUCCESSFUL:
                DevicePaired?.Invoke(this, new MacAddressEventArgs(mac, message.Name, message.Id));
                break;
            case NRFBleConnCommands.PAIRING_FAILED:
                deviceRemoved?.Invoke(this, new MacAddressEventArgs2(mac, message.MacAddressString));
                break;
            case NRFBleConnCommands.REMOVED_ACTIVE_CONN:
                deviceUpdated?.Invoke(this, new MacAddressEventArgs2(mac, message.MacAddressString));
                break;
            case NRFBleConnCommands.PAIRED:
                deviceFound?.Invoke(this, new DeviceFoundEventArgs(message.Name, new MacAddressEventArgs2(mac, message.MacAddressString)));
                break;
            case NRFBleConnCommands.CONNECTED_DEVICE_NAME:
                deviceNameReceived?.Invoke(this, new DeviceNameEventArgs(mac, message.Name));
                break;
            case NRFBleConnCommands.GET_COM_MAC_ADDR:
            case NRFBleConnCommands.SET_COM_MAC_ADDR:
                deviceAddressReceived?.Invoke(this, new DeviceAddressEventArgs(mac));
                break;
        }
    }

    private void OnSTMStateMessageReceived(object? sender, STMStateMessageEventArgs e)
    {
        NLogger.Debug($"STM state {e.Message?.CommandID}: {e.Message?.State}");
        if (e.IsError)
        {
            connectionError?.Invoke(this, new StatusArgs(e.Error?.Message ?? string.Empty));
        }
    }

    private void OnNRFUpdateMessageReceived(object? sender, NRFUpdateMessageEventArgs e)
    {
        NLogger.Debug($"nRF update {e.Message?.CommandID}");
        if (e.IsError)
        {
            connectionError?.Invoke(this, new StatusArgs(e.Error?.Message ?? string.Empty));
        }
    }

    #endregion
}
