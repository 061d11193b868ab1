/*
 * Pairs a message type with a numeric id; the parameterless constructor gives UNDEFINED with id 0.
 */
using Google.Protobuf;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Enums;

internal struct MessageKey
{
    public MessageType Type;
    public uint Id;
    public MessageKey()
    {
        Type = MessageType.UNDEFINED;
        Id = 0;
    }
    public MessageKey(MessageType type, uint id)
    {
        Type = type;
        Id = id;
    }
}
