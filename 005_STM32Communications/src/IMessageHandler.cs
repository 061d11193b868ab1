using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;

/// <summary>
/// One handler per message type: HidProtobufBroker turns requests into frames through it and
/// replies from the device back into responses.
/// </summary>
internal interface IMessageHandler
{
    MessageType GetMessageType();

    ProtobufMessage? Serialize(ProtobufMessageRequest message);

    ProtobufMessageResponse Deserialize(byte[] data, MessageKey? lastCommand);
}
