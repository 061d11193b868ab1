/*
 * Builds outgoing NRF_BLE_CONN requests and classifies incoming NRF_BLE_CONN replies. Process
 * hand-encodes the request payload as protobuf bytes and wraps them through the base
 * CreateMessage. ParseResponse decodes raw bytes with the generated parser and converts them with
 * FromProto. It then decides success, failure or skip by checking the command against two lookup
 * tables built in the constructor and against the key of the pending request. The tables are
 * filled once and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Google.Protobuf;
using Zaltaria.NLogger;
using STM32Communications.Hid;
using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;

/// <summary>
///    Specific message handler for the old NRF_BLE_CONN message type.
///    <br/> It can receive the following messages:
///    - NRF_BLE_CONN: specific to NRF BLE connection.
///    <br/> This component is used to interact with the NRF BLE connection functions.
/// </summary>
internal sealed partial class NrfBleConnectionHandler : ProtobufMessageHandler, IMessageHandler
{
    /// <summary>
    ///    Dictionary of responses associated with a command.
    /// </summary>
    private readonly Dictionary<NRFBleConnCommands, NRFBleConnCommands[]> _responsesToCommand;

    /// <summary>
    ///    List of commands that are considered as responses.
    /// </summary>
    private readonly List<NRFBleConnCommands> _responses;

    /// <summary>
    ///    Default constructor.
    /// </summary>
    public NrfBleConnectionHandler()
    {
        // A request command is complete once one of its listed replies arrives. For example, a
        // pending CONNECT is answered by CONN_CONNECTED or by ADVERTISEMENT_TIMEDOUT.
        // ParseResponse looks keys up by casting the pending key's Id to this enum.
        _responsesToCommand = new Dictionary<NRFBleConnCommands, NRFBleConnCommands[]>
        {
            { NRFBleConnCommands.CONNECT, new [] { NRFBleConnCommands.CONN_CONNECTED, NRFBleConnCommands.ADVERTISEMENT_TIMEDOUT } },
            { NRFBleConnCommands.DISCONNECT, new [] { NRFBleConnCommands.CONN_DISCONNECTED } },
            { NRFBleConnCommands.ACTIVATE_CONN, new [] { NRFBleConnCommands.NEW_ACTIVE_CONN } },
            { NRFBleConnCommands.START_FIRST_SCAN, new [] { NRFBleConnCommands.END_FIRST_SCAN } },
            { NRFBleConnCommands.GET_PAIRED_DEVICES_LIST, [ NRFBleConnCommands.PAIRED_DEVICES_LIST_DONE ]},
            { NRFBleConnCommands.GET_ADVERTISING_NAME, [ NRFBleConnCommands.ADVERTISING_NAME ]},
            { NRFBleConnCommands.PERMANENTLY_REMOVE, [ NRFBleConnCommands.CONN_PERMANENTLY_REMOVED ]},
            { NRFBleConnCommands.RECONNECT_DEVICES, [ NRFBleConnCommands.END_RECONNECT_DEVICES ]},
        };

        // These commands are accepted as successes even when they answer no pending request;
        // ParseResponse passes true as the last argument for them. Some commands also appear in
        // the table above, and for those the switch's case order decides.
        _responses =
        [
            NRFBleConnCommands.CONN_CONNECTED,
            NRFBleConnCommands.CONN_DISCONNECTED,
            NRFBleConnCommands.SET_COM_MAC_ADDR,
            NRFBleConnCommands.PAIRED_DEVICES_LIST_DONE,
            NRFBleConnCommands.PAIRING_SUCCESSFUL,
            NRFBleConnCommands.PAIRING_FAILED,
            NRFBleConnCommands.PAIRED,
            NRFBleConnCommands.GET_COM_MAC_ADDR,
            NRFBleConnCommands.CONNECTED_DEVICE_NAME,
            NRFBleConnCommands.REMOVED_ACTIVE_CONN,
        ];
    }

    /// <inheritdoc/>
    public MessageType HandledMessageType() => MessageType.NRF_BLE_CONN;

    /// <summary>
    /// Passed as the tag to every NLogger call in this class.
    /// </summary>
    private const string Tag = nameof(NrfBleConnectionHandler);
    /// <summary>
    /// The explicit interface members forward to the public methods, so callers through
    /// IMessageHandler and direct callers share one path.
    /// </summary>
    MessageType IMessageHandler.GetMessageType() => HandledMessageType();
    ProtobufMessage? IMessageHandler.Serialize(ProtobufMessageRequest request) => Process(request);
    ProtobufMessageResponse IMessageHandler.Deserialize(byte[] data, MessageKey? request) => ParseResponse(data, request);

    /// <inheritdoc/>
    public ProtobufMessage? Process(ProtobufMessageRequest pProtobufMessage)
    {
        // This check sits outside the try block, so a wrong message type reaches the caller as an
        // exception instead of being logged.
        if (pProtobufMessage.Type != HandledMessageType())
        {
            throw new ArgumentException($@"Invalid message type. Expected {HandledMessageType()} but got {pProtobufMessage.Type}");
        }

        try
        {
            // A payload of the wrong class only logs a warning and returns null, the same result
            // as a failed encoding.
            if (pProtobufMessage.Payload is not NRFBleConn nrfBleConn)
            {
                NLogger.Warn($"Expected a {HandledMessageType()} message, but got {pProtobufMessage.Payload?.GetType().Name}", Tag);
                return null;
            }

            using var stream = new MemoryStream();
            var codedOutput = new CodedOutputStream(stream);

            // Field 1, the command ID, is always written, even when it is zero.
            codedOutput.WriteTag(1, WireFormat.WireType.Varint);
            codedOutput.WriteUInt32(nrfBleConn.CommandID);

            // An empty MAC address or name and a zero Id are left out, as proto3 does for default values.
            if (nrfBleConn.MacAddress != ByteString.Empty)
            {
                codedOutput.WriteTag(2, WireFormat.WireType.LengthDelimited);
                codedOutput.WriteBytes(nrfBleConn.MacAddress);
            }

            if (nrfBleConn.Name != ByteString.Empty)
            {
                codedOutput.WriteTag(3, WireFormat.WireType.LengthDelimited);
                codedOutput.WriteBytes(nrfBleConn.Name);
            }

            if (nrfBleConn.Id != 0)
            {
                codedOutput.WriteTag(4, WireFormat.WireType.Varint);
                codedOutput.WriteUInt32(nrfBleConn.Id);
            }

            // CodedOutputStream buffers its writes, so without Flush, ToArray could return missing
            // or short data.
            codedOutput.Flush();
            byte[] data = stream.ToArray();

            // The chosen CreateMessage overload keeps at most ProtobufMessage.MaxDataLength bytes,
            // so a longer encoding is cut at that length.
            return CreateMessage(pProtobufMessage.Type, nrfBleConn.CommandID, data);
        }
        catch (Exception e)
        {
            // Any exception raised while encoding is logged and ends in a null return.
            NLogger.Error($"Error building {HandledMessageType()} message.", e, Tag);
        }

        return null;
    }

    /// <inheritdoc/>
    public ProtobufMessageResponse ParseResponse(byte[] pRawData, MessageKey? pProtobufMessageRequestResponse)
    {
        try
        {
            // If the bytes cannot be parsed, the exception goes to the catch block, which leads to
            // the generic failure response at the end.
            NRFBLEConnectionMessage message = FromProto(NRFBleConn.Parser.ParseFrom(pRawData));

            // NRF_BLE_CONN_ERROR is the device-side error report.
            bool isInternalMessage = message.CommandID == NRFBleConnCommands.NRF_BLE_CONN_ERROR;
            bool isResponseMessage = _responses.Contains(message.CommandID);
            // A reply counts only if a key is pending, its Id is a table key, this command is
            // among that key's replies, and the key's Type is NRF_BLE_CONN. For example, a pending
            // CONNECT key followed by an ADVERTISEMENT_TIMEDOUT reply gives true.
            bool isResponse = pProtobufMessageRequestResponse.HasValue
                              && _responsesToCommand.TryGetValue((NRFBleConnCommands)pProtobufMessageRequestResponse.Value.Id, out NRFBleConnCommands[]? commandAssociatedResponses)
                              && commandAssociatedResponses.Contains(message.CommandID)
                              && pProtobufMessageRequestResponse?.Type == HandledMessageType();

            NRFBleConnCommands command = message.CommandID;
            // Cases are tried in order, so a match with the pending request wins over the response
            // list and the error flag. For example, CONN_CONNECTED with no pending key gives
            // (false, true, false) and is returned as a success with true as the last argument.
            switch ((isInternalMessage, isResponseMessage, isResponse))
            {
                case (false, false, false):
                    NLogger.Warn($"Received unhandled {command}-{(uint)command} response.", Tag);
                    return ProtobufMessageResponse.CreateSkippedResponse(HandledMessageType());
                case (_, _, true):
                    return message.CommandID switch
                    {
                        NRFBleConnCommands.ADVERTISEMENT_TIMEDOUT => ProtobufMessageResponse.CreateFailureResponse(HandledMessageType(), new InvalidOperationException($"Advertisement timed out for device {message.MacAddressString}"), false),
                        _ => ProtobufMessageResponse.CreateSuccessResponse(HandledMessageType(), message, false)
                    };
                case (_, true, _):
                    return ProtobufMessageResponse.CreateSuccessResponse(HandledMessageType(), message, true);
                case (true, _, _):
                    // The last argument is true when there is no pending key or the pending key
                    // belongs to another message type. This is because a null Type compares
                    // unequal to NRF_BLE_CONN.
                    return ProtobufMessageResponse.CreateFailureResponse(HandledMessageType(), new InvalidOperationException($"Internal message received from NRF BLE connection : {message.MacAddressString}"), pProtobufMessageRequestResponse?.Type != HandledMessageType());
                default:
                    NLogger.Warn($"Isn't expected, received unknown/blank value for a message. Value:  {command}-{(uint)command}.", Tag);
                    return ProtobufMessageResponse.CreateSkippedResponse(HandledMessageType());
            }
        }
        catch (Exception e)
        {
            NLogger.Error($"Failed to parse {HandledMessageType()} message.", e, Tag);
        }

        // Reached only after an exception while parsing or classifying the reply.
        return ProtobufMessageResponse.CreateFailureResponse(HandledMessageType(), new InvalidOperationException($"Failed to handle {HandledMessageType()} message."), false);
    }

    /// <summary>
    ///    Convert a generated protobuf message to a usable message.
    /// </summary>
    /// <param name="pMessage">
    ///    Protobuf message to convert.
    /// </param>
    /// <returns>
    ///    The converted message.
    /// </returns>
    private static NRFBLEConnectionMessage FromProto(NRFBleConn pMessage) =>
        new()
        {
            CommandID = (NRFBleConnCommands)pMessage.CommandID,
            MacAddress = pMessage.MacAddress.ToByteArray(),
            Name = pMessage.Name.ToStringUtf8(),
            Id = pMessage.Id
        };
}
