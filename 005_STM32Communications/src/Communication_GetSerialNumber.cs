/*
 * Shared request side for serial-number handlers: subclasses supply the message type and their own
 * response parsing, while this class validates requests and builds the message. The interface
 * members forward to the public methods.
 */
using Google.Protobuf;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;

internal abstract class Communication_GetSerialNumber :
    ProtobufMessageHandler,
    IMessageHandler
{
    public abstract MessageType HandledMessageType { get; }

    MessageType IMessageHandler.GetMessageType() => HandledMessageType;
    ProtobufMessage? IMessageHandler.Serialize(ProtobufMessageRequest request) => HandleRequest(request);
    ProtobufMessageResponse IMessageHandler.Deserialize(byte[] data, MessageKey? request) => ParseResponse(data, request);

    public ProtobufMessage? HandleRequest(ProtobufMessageRequest requestData)
    {
        // A mismatched type throws, but a payload that is not SerialNumberInfo, including null,
        // only logs a warning and yields null.
        if (requestData.Type != HandledMessageType)
            throw new ArgumentException(
            "Not proper type parsed. " +
            $"Expected {HandledMessageType} Given {requestData.Type}" +
            ".");
        if (requestData.Payload is not SerialNumberInfo message)
        {
            Zaltaria.NLogger.NLogger.Warn(
                $"Expected message of type {typeof(SerialNumberInfo)}" +
                $" Given {requestData.Payload?.GetType()}");
            return null;
        }
        // The id comes from the payload's CommandID, not from the request.
        return CreateMessage(HandledMessageType, message.CommandID, message);
    }
    public abstract ProtobufMessageResponse ParseResponse(
        byte[] data,
        MessageKey? request);
}
