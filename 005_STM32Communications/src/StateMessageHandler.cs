/*
 * Converts STM state payloads between typed objects and protobuf bytes for the STM_STATE message
 * type. On the way out, the serialize path checks the request type and requires an STMState
 * payload. It then writes that payload's two fields as varints and wraps the bytes through the
 * base class's CreateMessage, keyed by CommandID. On the way in, Deserialize parses an STMState,
 * narrows its command ID to STMStateCommands and maps it to a success, failure or skipped
 * response. Errors are logged and turned into null or a failure response, except a wrong request
 * type, which is thrown.
 */
using STM32Communications.HidInterface.Enums;
using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;
using Zaltaria.NLogger;
using Google.Protobuf;

/// <summary>
/// STM Message Handler: handles messages using the MessageType strictly rather than the usual CommandType/MessageType approach.
/// </summary>
internal sealed class StateMessageHandler : ProtobufMessageHandler, IMessageHandler
{
    public StateMessageHandler()
    {
    }
    public MessageType SupportedMessageType => MessageType.STM_STATE;

    MessageType IMessageHandler.GetMessageType() => SupportedMessageType;
    ProtobufMessage? IMessageHandler.Serialize(ProtobufMessageRequest request) => SerializeState(request);

    public ProtobufMessage? SerializeState(ProtobufMessageRequest request)
    {
        if (request.Type != SupportedMessageType)
        {
            // The throw sits outside the try block, so a type mismatch reaches the caller instead
            // of being logged and returning null.
            throw new ArgumentException($"Expected message type {SupportedMessageType}, got {request.Type}");
        }

        try
        {
            if (request.Payload is not STMState payload)
            {
                NLogger.Warn($"STM handler Received invalid payload type. Expected {typeof(STMStateMessage)}, got {request.Payload?.GetType()}", "StmMessageHandler", 25);
                return null;
            }

            using var stream = new MemoryStream();
            using var codedOutput = new CodedOutputStream(stream);
            // Field numbers 1 and 2 are written by hand, so they have to agree with the STMState
            // definition for Deserialize's parser to read the bytes back.
            codedOutput.WriteTag((1), WireFormat.WireType.Varint);
            codedOutput.WriteUInt32(payload.CommandID);

            codedOutput.WriteTag((2), WireFormat.WireType.Varint);
            codedOutput.WriteUInt32(payload.State);

            // Flush moves buffered output into the MemoryStream before ToArray; without it
            // messageData could come out short or empty.
            codedOutput.Flush();
            var messageData = stream.ToArray();

            return ProtobufMessageHandler.CreateMessage(SupportedMessageType, payload.CommandID, messageData);
        }
        catch (Exception ex)
        {
            NLogger.Error($"Error serializing STM State message for type {SupportedMessageType}", ex, "StmMessageHandler", 47);
        }

        return null;
    }

    public ProtobufMessageResponse Deserialize(byte[] messageData, MessageKey? identifier)
    {
        try
        {
            var payload = STMState.Parser.ParseFrom(messageData);
            // The cast through byte keeps only the low 8 bits of CommandID, so 0x105 becomes 5
            // before the enum conversion, and values with no named command fall to the default
            // branch.
            var payloadStatus = new STMStateMessage((STMStateCommands)(byte)payload.CommandID, payload.State);
            switch (payloadStatus.CommandID)
            {
                case STMStateCommands.STM_ADDRESS_SPACE:
                case STMStateCommands.STM_STATE_BIT_FIELD:
                case STMStateCommands.STM_STATE_DATA_SPACE:
                case STMStateCommands.STM_STATE_IO_SPACE:
                    NLogger.Debug($"STM HID received STM State message of type {payloadStatus.CommandID} with payload {payloadStatus.State}", "StmMessageHandler", 65);

                    return ProtobufMessageResponse.CreateSuccessResponse(SupportedMessageType, payloadStatus, true);
                case STMStateCommands.STM_STATE_ERROR:
                    NLogger.Error($"STM HID STM error received: {payloadStatus.State}", null, "StmMessageHandler", 69);

                    return ProtobufMessageResponse.CreateFailureResponse(SupportedMessageType, new InvalidOperationException($"STM HID STM HID Error with payload {payloadStatus.State}"), true);

                default:
                    NLogger.Warn($"STM HID received unknown STM State command type {payloadStatus.CommandID}", "StmMessageHandler", 73);

                    // Unrecognised commands are skipped rather than reported as failures.
                    return ProtobufMessageResponse.CreateSkippedResponse(SupportedMessageType);
            }
        }
        catch (Exception e)
        {
            NLogger.Error($"HCM HID error deserializing STM State message type {SupportedMessageType}", e, "StmMessageHandler", 79);
        }

        // Reached only when parsing or handling threw, since every switch branch returns.
        return ProtobufMessageResponse.CreateFailureResponse(SupportedMessageType, new Exception($"ProtobufMessageResponse error deciding STM State message type {SupportedMessageType}"), true);
    }
}
