/*
 * Builds outgoing STM_BRAILLE_2_QWERTY protobuf messages from requests, and answers every reply
 * with a skipped response. The explicit IMessageHandler members forward to the public
 * HandleRequest and ParseResponse, so callers through the interface get the same behaviour.
 */
using Google.Protobuf;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;
using STMBraille2Qwerty;

internal sealed class Braille2QwertyHandler :
    ProtobufMessageHandler,
    IMessageHandler
{
    public MessageType HandledMessageType => MessageType.STM_BRAILLE_2_QWERTY;

    MessageType IMessageHandler.GetMessageType() => HandledMessageType;
    ProtobufMessage? IMessageHandler.Serialize(ProtobufMessageRequest request) => HandleRequest(request);
    ProtobufMessageResponse IMessageHandler.Deserialize(byte[] data, MessageKey? request) => ParseResponse(data, request);

    public ProtobufMessage? HandleRequest(ProtobufMessageRequest requestData)
    {
        // A request of another type is a caller error and throws, whereas a wrong payload below
        // only logs a warning and returns null.
        if (HandledMessageType != requestData.Type)
            throw new ArgumentException(
                $"Not proper type parsed. Expected {HandledMessageType}"
                + $" Given {requestData.Type}");

        if (requestData.Payload is not STMBraille2Qwerty.STMBraille2Qwerty message)
        {
            Zaltaria.NLogger.NLogger.Warn(
                $"Expected message of type {typeof(STMBraille2Qwerty.STMBraille2Qwerty)}"
                + $" Given {requestData.Payload?.GetType()}");
            return null;
        }

        // The enum Command value, cast to uint, serves as the message id passed with the request's
        // type.
        return CreateMessage(requestData.Type, (uint)message.Command, message);
    }

    public ProtobufMessageResponse ParseResponse(
        byte[] data,
        MessageKey? request)
    {
        // The reply bytes and request key are ignored, so every reply is reported as skipped.
        return ProtobufMessageResponse.CreateSkippedResponse(HandledMessageType);
    }
}
