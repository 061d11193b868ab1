using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Events;
using STM32Communications.Models.Versions;

namespace STM32Communications.HidInterface.Interfaces
{
    /// <summary>
    /// One device request per call, over the protobuf broker.
    /// </summary>
    public interface IHidProtobuf : IDisposable
    {
        event EventHandler<NRFUpdateMessageEventArgs>? NRFUpdateMessageReceived;

        bool IsValid { get; }

        Task UpdateSTMBrailleToQwertyAsync(byte[] qwertyMap);

        Task UpdateSTMFnBrailleToQwertyAsync(byte[] fnQwertyMap);

        Task<bool> SendNRFUpdateAsync(NRFUpdateCommands commandId, byte[]? data = null);

        Task<string?> RequestStmSerialNumberAsync();

        Task<string?> RequestNrfSerialNumberAsync();

        Task<VersionInfoModel?> RequestVersionInfoAsync(MessageType type);

        Task<NRFBLEConnectionMessage?> SendNRFBLEConnectionMessageAsync(NRFBLEConnectionMessage msg);

        Task<bool?> RequestModifierKeysStatusAsync();

        Task<bool> SendModifierKeysMessageAsync(bool enableModifierKeys);

        Task SendSystemEventMessageAsync(SystemEvents systemEvents);
    }
}
