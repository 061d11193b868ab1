using System;
using static StringTable;
using Zaltaria.NLogger;
using STM32Communications.HidInterface.Structs;
using STM32Communications.HidInterface.Enums;
using STM32Communications.Hid.Messages;
using STM32Communications.HidInterface.Models;

#nullable enable

internal sealed class NrfUpdateHandler : ProtobufMessageHandler, IMessageHandler
{
	public NrfUpdateHandler() { }

		public MessageType HandledMessageType => MessageType.NRF_UPDATE;

		MessageType IMessageHandler.GetMessageType() => HandledMessageType;
		ProtobufMessage? IMessageHandler.Serialize(ProtobufMessageRequest request) => ToProtobufMessage(request);
		ProtobufMessageResponse IMessageHandler.Deserialize(byte[] data, MessageKey? request) => HandleReceivedMessage(data, request);

		public ProtobufMessage? ToProtobufMessage(ProtobufMessageRequest request)
		{
			if (request.Type != HandledMessageType)
			{
				throw new ArgumentException($"{GetString2(-1804182405)}{HandledMessageType}{GetString2(-1804182435)}{request.Type}");
			}
			if (request.Payload is not NRFUpdate receivedPayload)
			{
				NLogger.Warn($"{GetString2(-1804181887)}{typeof(NRFUpdate)}{GetString2(-1804182435)}{request.Payload?.GetType()}", GetString2(-1804188497), 22);
				return null;
			}
			return ProtobufMessageHandler.CreateMessage(HandledMessageType, receivedPayload.CommandID, receivedPayload);
		}

		public ProtobufMessageResponse HandleReceivedMessage(byte[] data, MessageKey? request)
		{
			try
			{
				NRFUpdate update = NRFUpdate.Parser.ParseFrom(data);
				NRFUpdateMessage message = new((NRFUpdateCommands)update.CommandID, update.Data.ToByteArray());

				switch (message.CommandID)
				{
					case >= (NRFUpdateCommands)0 and <= (NRFUpdateCommands)6:
					{
						NLogger.Debug($"{GetString2(-1804188368)}{message.CommandID}{GetString2(-1804188384)}", GetString2(-1804188497), 44);
						return ProtobufMessageResponse.CreateSuccessResponse(HandledMessageType, message, true);
					}
					case NRFUpdateCommands.CANCEL_UPDATE:
					{
						NLogger.Debug(GetString2(-1804188397), GetString2(-1804188497), 48);
						return ProtobufMessageResponse.CreateFailureResponse(HandledMessageType, new InvalidOperationException(GetString2(-1804188300)), true);
					}
					case NRFUpdateCommands.NRF_UPDATE_ERROR:
					{
						NLogger.Error(GetString2(-1804188343), null, GetString2(-1804188497), 52);
						return ProtobufMessageResponse.CreateFailureResponse(HandledMessageType, new InvalidOperationException(GetString2(-1804188255)), true);
					}
					default:
					{
						NLogger.Warn($"{GetString2(-1804188287)}{message.CommandID}", GetString2(-1804188497), 56);
						return ProtobufMessageResponse.CreateSkippedResponse(HandledMessageType);
					}
				}
			}
			catch (Exception ex)
			{
				NLogger.Error(GetString2(-1804188187), ex, GetString2(-1804188497), 62);
			}
			return ProtobufMessageResponse.CreateFailureResponse(HandledMessageType, new InvalidOperationException(GetString2(-1804188223)), true);
		}
}
