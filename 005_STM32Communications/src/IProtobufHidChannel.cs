/*
 * Declares what a channel must provide: report its message type, send requests and exchange raw
 * bytes.
 */
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;

internal interface IProtobufHidChannel
{
    MessageType GetMessageType();
    /// <summary>
    /// The result is nullable, so callers must handle a request that yields no message.
    /// </summary>
    ProtobufMessage? SendRequest(ProtobufMessageRequest msgRequest);
    ProtobufMessageResponse ExchangeRaw(byte[] consumedBytes, PendingRequest? pendingRequest);
}
