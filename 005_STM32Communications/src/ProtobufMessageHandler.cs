using System;
using System.IO;
using System.Linq;
using Google.Protobuf;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Structs;

/// <summary>
///    The Version 2 base initializer for protocol
///    <br/>
///    This new version now allows for Google Protobuf message usage, but doesn't
///    require it, instead it provide the possibility of using simple options for everything.
///    <br/>
///    Message handler version 2 comes with specific base methods depending on which type of message the handler should receive, it depends on
///    <see cref="ProtobufMessageHandler"/>
/// </summary>
internal abstract class ProtobufMessageHandler
{
    /// <summary>
    ///    Helper method to build a message from version 2 protocol.
    ///    <br/>
    ///    This is the default method used for any messages since all messages will be crafted using it.
    /// </summary>
    /// <remarks>
    ///    The data is truncated to 60 bytes.
    /// </remarks>
    /// <param name="pType">
    ///    The type of message to build.
    /// </param>
    /// <param name="pCommandID">
    ///    The command ID of the message to build, depends on the type of message.
    /// </param>
    /// <param name="pData">
    ///    The data of the message to build.
    /// </param>
    /// <returns>
    ///    The built message.
    /// </returns>
    protected static ProtobufMessage CreateMessage(MessageType pType, uint pCommandID, byte[] pData) => new()
    {
        Type = pType,
        CommandID = pCommandID,
        Data = pData.Take(ProtobufMessage.MaxDataLength).ToArray(),
        DataLength = (byte)Math.Min(pData.Length, ProtobufMessage.MaxDataLength)
    };

    /// <summary>
    ///    Helper method to build a message from version 2 protocol.
    ///    <br/>
    ///    This method primarily allows to build a message with a specific data length, so
    ///    the message can be crafted by the caller.
    /// </summary>
    /// <remarks>
    ///    The message can be used to craft the data, and a data length can be specified to not send empty bytes.
    /// </remarks>
    /// <param name="pType">
    ///    The type of message to build.
    /// </param>
    /// <param name="pCommandID">
    ///    The command ID of the message to build, depends on the type of message.
    /// </param>
    /// <param name="pData">
    ///    The pre-generated data to send.
    /// </param>
    /// <param name="pDataLength">
    ///    The data length at the time of handling byte data.
    /// </param>
    /// <returns>
    ///    The built message.
    /// </returns>
    protected static ProtobufMessage CreateMessage(MessageType pType, uint pCommandID, byte[] pData, byte pDataLength) => new()
    {
        Type = pType,
        Data = pData,
        DataLength = pDataLength,
        CommandID = pCommandID
    };

    /// <summary>
    ///    Helper method to build a message from version 2 protocol.
    ///    <br/>
    ///    This method allows to pass in any Google Protobuf message and craft it as a message to send.
    /// </summary>
    /// <param name="pType">
    ///    The type of message to build.
    /// </param>
    /// <param name="pCommandID">
    ///    The command ID of the message to build, depends on the type of message.
    /// </param>
    /// <param name="pData">
    ///    The Google Protobuf message to build.
    /// </param>
    /// <returns>
    ///    The built message.
    /// </returns>
    protected static ProtobufMessage CreateMessage(MessageType pType, uint pCommandID, IMessage pData)
    {
        // A stream over a fixed array cannot grow. A message encoding to more than 60 bytes makes
        // WriteTo throw NotSupportedException instead of being truncated. This is the same 60-byte
        // cap that the byte-array overload truncates to.
        byte[] lBuffer = new byte[ProtobufMessage.MaxDataLength];
        int lDataLength;

        // Disposing the stream leaves lBuffer intact, so the written bytes remain available after
        // this block.
        using (var stream = new MemoryStream(lBuffer))
        {
            pData.WriteTo(stream);
            // Position is the number of bytes written, at most 60, so the cast to byte cannot
            // overflow. For example, a 12-byte encoding gives a DataLength of 12.
            lDataLength = (int)stream.Position;
        }

        // Data is always the full 60-byte buffer, with zeros after the encoding. Only DataLength
        // tells the receiver where the encoding ends.
        return CreateMessage(pType, pCommandID, lBuffer, (byte)lDataLength);
    }
}
