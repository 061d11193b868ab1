using System;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;

/// <summary>
///    Specific base for messages that are originated from the device.
/// </summary>
internal abstract class WorkerFromDevice : ProtobufMessageHandler, IMessageHandler
{
    /// <summary>
    ///    Message that comes from the device
    /// </summary>
    /// <param name="pRawData">
    ///    Raw data received from the device.
    /// </param>
    /// <param name="pProtobufMessageRequestResponse">
    ///    The key of the last request, if it exists.
    /// </param>
    /// <returns>
    ///    The protobuf message parsed from the received data.
    /// </returns>
    public abstract ProtobufMessageResponse ParseResponse(byte[] pRawData, MessageKey? pProtobufMessageRequestResponse);

    /// <inheritdoc/>
    public abstract MessageType HandledMessageType();

    MessageType IMessageHandler.GetMessageType() => HandledMessageType();
    ProtobufMessage? IMessageHandler.Serialize(ProtobufMessageRequest request) => Process(request);
    ProtobufMessageResponse IMessageHandler.Deserialize(byte[] data, MessageKey? request) => ParseResponse(data, request);

    /// <inheritdoc/>
    public ProtobufMessage? Process(ProtobufMessageRequest pProtobufMessage) => HandledMessageType() != pProtobufMessage.Type
        ? throw new ArgumentException($"Invalid message type. Expected {HandledMessageType()} but got {pProtobufMessage.Type}")
        : CreateMessage(HandledMessageType(), 0, new byte[ProtobufMessage.MaxDataLength], 0);
}
