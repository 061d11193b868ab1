using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Models;

namespace STM32Communications.HidInterface.Interfaces
{
    /// <summary>
    /// Carries protobuf requests to the device and its replies back; reports the device sends on
    /// its own come as broadcasts.
    /// </summary>
    public interface IProtobufMessageBroker : IDisposable
    {
        event EventHandler<BroadcastMessageEventArgs>? BroadcastMessageReceived;

        bool IsValid { get; }

        Task<ProtobufMessageResponse> SendAsync(ProtobufMessageRequest message);

        Task<ProtobufMessageResponse> SendAsync(ProtobufMessageRequest message, bool waitForResponse);
    }
}
