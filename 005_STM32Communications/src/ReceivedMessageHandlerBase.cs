using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;

/// <summary>
/// Base for handlers whose request carries no payload and whose reply comes from the device.
/// </summary>
internal abstract class ReceivedMessageHandlerBase : ProtobufMessageHandler, IMessageHandler
{
    public abstract MessageType HandledMessageType { get; }

    public abstract ProtobufMessageResponse HandleReceivedMessage(byte[] data, MessageKey? request);

    MessageType IMessageHandler.GetMessageType() => HandledMessageType;

    ProtobufMessage? IMessageHandler.Serialize(ProtobufMessageRequest request) => HandledMessageType != request.Type
        ? throw new ArgumentException($"Invalid message type. Expected {HandledMessageType} but got {request.Type}")
        : CreateMessage(HandledMessageType, 0, new byte[ProtobufMessage.MaxDataLength], 0);

    ProtobufMessageResponse IMessageHandler.Deserialize(byte[] data, MessageKey? request) => HandleReceivedMessage(data, request);
}
