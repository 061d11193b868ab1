using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Events;
using STM32Communications.Models;

namespace STM32Communications.HidInterface.Interfaces
{
    /// <summary>
    /// The nRF52 Bluetooth radio of the device: connection commands, terminal modes and the events
    /// the radio sends on its own.
    /// </summary>
    public interface IBluetoothHidProtobuf : IDisposable
    {
        event EventHandler<NRFBLEConnectionMessageEventArgs>? BroadcastMessageReceived;

        event EventHandler<STMStateMessageEventArgs>? STMStateMessageReceived;

        bool IsValid { get; }

        Task<NRFUpdateMessage> ResetNRFAsync();

        Task ActivateBluetoothTerminalMode();

        Task ActivateBrailleTerminalMode();

        Task<bool> ExecuteFirstScanAsync();

        Task<BluetoothDevice> ConnectDeviceAsync(byte[] macAddress);

        Task<BluetoothDevice> ActivateDeviceAsync(byte[] macAddress);

        Task<bool> ReconnectDevicesAsync();

        Task<BluetoothDevice> DisconnectDeviceAsync(byte[] macAddress);

        Task<BluetoothDevice> PermanentlyRemoveDeviceAsync(byte[] macAddress);

        Task<string> GetAdvertisingNameAsync();

        Task<bool> StartAdvertisingAsync();

        Task<bool> StopAdvertisingAsync();

        Task<bool> GetPairedDevicesListAsync();

        Task<bool> UnpairAllDevicesAsync();

        Task<bool> SetComMacAddressAsync(byte[] macAddress);

        Task<string> GetDeviceNameAsync(byte[] macAddress);
    }
}
