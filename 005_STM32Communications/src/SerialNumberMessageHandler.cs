using Zaltaria.NLogger;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;

/// <summary>
/// The STM32's serial number: the reply to a request is the SerialNumberInfo with the same
/// CommandID; 255 marks an error.
/// </summary>
internal sealed class SerialNumberMessageHandler : Communication_GetSerialNumber
{
    public override MessageType HandledMessageType => MessageType.STM_SERIAL_NUMBER;

    public override ProtobufMessageResponse ParseResponse(byte[] data, MessageKey? request)
    {
        try
        {
            SerialNumberInfo info = SerialNumberInfo.Parser.ParseFrom(data);
            if (info.CommandID == 255)
            {
                return ProtobufMessageResponse.CreateFailureResponse(HandledMessageType, new InvalidOperationException($"{HandledMessageType} error reply"));
            }
            if (info.CommandID != request?.Id || request?.Type != HandledMessageType)
            {
                NLogger.Warn($"Response ({info.CommandID}) does not match request ({request?.Id}), response will be ignored");
                return ProtobufMessageResponse.CreateSkippedResponse(HandledMessageType);
            }
            return ProtobufMessageResponse.CreateSuccessResponse(HandledMessageType, info.SerialNumber);
        }
        catch (Exception e)
        {
            NLogger.Error($"Failed to parse {HandledMessageType} message.", e);
        }
        return ProtobufMessageResponse.CreateFailureResponse(HandledMessageType, new InvalidOperationException($"Failed to handle {HandledMessageType} message."));
    }
}
