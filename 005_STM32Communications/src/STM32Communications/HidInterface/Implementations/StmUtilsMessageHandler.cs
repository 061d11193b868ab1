/*
 * Converts STM_UTILS messages between typed request payloads and the protobuf bytes exchanged with
 * the device. HandleRequest checks the message type and payload, then builds an outgoing message
 * from the payload's command id. HandleResponse parses reply bytes, drops replies that do not
 * answer the pending request, and maps the command id to a success, skipped or failure response.
 * Neither method keeps state between calls.
 */
using System;
using Google.Protobuf;
using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;
using STM32Communications.HidInterface.Structs;

using NLogger = Zaltaria.NLogger.NLogger;

namespace STM32Communications.HidInterface.Implementations;

internal sealed class StmUtilsMessageHandler
	: ProtobufMessageHandler, IMessageHandler
{
	public MessageType
	HandledType()
				=> MessageType.STM_UTILS;

	/// <summary>
	/// The explicit IMessageHandler members only forward to the public methods, so both paths share
	/// the same type check and parsing.
	/// </summary>
	MessageType IMessageHandler.GetMessageType() => HandledType();
	ProtobufMessage? IMessageHandler.Serialize(ProtobufMessageRequest request) => HandleRequest(request);
	ProtobufMessageResponse IMessageHandler.Deserialize(byte[] data, MessageKey? request) => HandleResponse(data, request);

	public ProtobufMessage? HandleRequest(ProtobufMessageRequest request)
	{
		// A request of another message type throws, while a wrong payload type below only logs and
		// returns null.
		if (request.Type != HandledType())
		{
			throw new ArgumentException(
				$"Für MessageType {HandledType()} kann {request.Type} nicht konvertiert werden");
		}

		if (request.Payload is not STMUtils stmUtilsMessage)
		{
			NLogger.Warn(
				$"Erwarteter Payload-Typ: {typeof(STMUtils)}, " +
				$"aber erhalten: {request.Payload?.GetType()}");
			return null;
		}

		// The payload's own CommandID is passed as the command id of the created message.
		return ProtobufMessageHandler.CreateMessage(
			HandledType(),
			stmUtilsMessage.CommandID,
			stmUtilsMessage);
	}

	public ProtobufMessageResponse HandleResponse(byte[] data, MessageKey? requestKey)
	{
		try
		{
			var parseMessage = STMUtils.Parser.ParseFrom(data);

			// An error reply is accepted whatever was sent, but any other reply must match both
			// the id and the type of the request key. With a null requestKey both comparisons
			// fail, so every non-error reply is skipped.
			var isError = parseMessage.CommandID == (uint)STMUtilsCommands.STM_UTILS_ERROR;
			if (!isError && !(parseMessage.CommandID == requestKey?.Id
								&& requestKey?.Type == HandledType()))
			{
				NLogger.Warn(
					$"Response ({requestKey?.Id}) does not match request ({parseMessage.CommandID}), response will be ignored");
				return ProtobufMessageResponse.CreateSkippedResponse(HandledType());
			}

			var messagePayload = new STMUtilsMessage(
				(STMUtilsCommands)(byte)parseMessage.CommandID,
				parseMessage.ModifierKeysEnabled,
				parseMessage.SystemEvent);

			// Each of the three known commands logs and returns the parsed payload as a success,
			// and an unlisted command id is skipped rather than failed.
			switch (messagePayload.CommandID)
			{
				case STMUtilsCommands.SET_MODIFIER_KEYS_ENABLED:
					NLogger.Debug(
						$"SET_MODIFIER_KEYS_ENABLED ausgeführt: {messagePayload.ModifierKeysEnabled}");
					return ProtobufMessageResponse.CreateSuccessResponse(
						HandledType(),
						messagePayload);
				case STMUtilsCommands.GET_MODIFIER_KEYS_ENABLED:
					NLogger.Debug(
						$"GET_MODIFIER_KEYS_ENABLED ausgeführt: {messagePayload.ModifierKeysEnabled}");
					return ProtobufMessageResponse.CreateSuccessResponse(
						HandledType(),
						messagePayload);
				case STMUtilsCommands.NOTIFY_SYSTEM_EVENT:
					NLogger.Debug(
						$"NOTIFY_SYSTEM_EVENT ausgeführt: {messagePayload.SystemEvent}");
					return ProtobufMessageResponse.CreateSuccessResponse(
						HandledType(),
						messagePayload);
				case STMUtilsCommands.STM_UTILS_ERROR:
					NLogger.Error(
						"STM_UTILS_ERROR",
						null);
					return ProtobufMessageResponse.CreateFailureResponse(
						HandledType(),
						new InvalidOperationException("STM_UTILS_ERROR"));
				default:
					NLogger.Warn(
						$"Unbekannte Anfrage: {messagePayload.CommandID}");
					return ProtobufMessageResponse.CreateSkippedResponse(HandledType());
			}
		}
		catch (Exception e)
		{
			NLogger.Error(
				$"Verarbeiten von {HandledType()} fehlgeschlagen, " +
				$"Fehlernachricht wird zurück gegeben",
				e);
		}

		// Reached only when parsing or handling threw, since every branch in the try returns. This
		// failure is marked not to be broadcast.
		return ProtobufMessageResponse.CreateFailureResponse(
			HandledType(),
			new Exception($"Verarbeiten von {HandledType()} fehlgeschlagen"),
			shouldBeBroadcasted: false);
	}
}
