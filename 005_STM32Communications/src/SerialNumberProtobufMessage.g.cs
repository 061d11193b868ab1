using System;
using static StringTable;
using Zaltaria.NLogger;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;

#nullable enable

internal sealed class SerialNumberHandler : Communication_GetSerialNumber
{
	public SerialNumberHandler() { }

		public override MessageType HandledMessageType => MessageType.NRF_SERIAL_NUMBER;

		public override ProtobufMessageResponse ParseResponse(byte[] data, MessageKey? request)
		{
			try
			{
				SerialNumberInfo info = SerialNumberInfo.Parser.ParseFrom(data);
				bool isError = info.CommandID is 255;
				if ((info.CommandID != request?.Id || request?.Type != HandledMessageType) && isError is false)
				{
					NLogger.Warn($"{GetString2(-1804181542)}{request?.Id}{GetString2(-1804183492)}{info.CommandID}", GetString2(-1804183517), 23);
					return ProtobufMessageResponse.CreateSkippedResponse(HandledMessageType);
				}
				switch (info.CommandID)
				{
					case 0:
					{
						NLogger.Debug(GetString2(-1804183392) + info.SerialNumber, GetString2(-1804183517), 30);
						return ProtobufMessageResponse.CreateSuccessResponse(HandledMessageType, info.SerialNumber, false);
					}
					case 1:
					{
						NLogger.Debug(GetString2(-1804183326), GetString2(-1804183517), 34);
						return ProtobufMessageResponse.CreateSuccessResponse(HandledMessageType, null, false);
					}
					case 255:
					{
						NLogger.Error(GetString2(-1804183236), null, GetString2(-1804183517), 38);
						return ProtobufMessageResponse.CreateFailureResponse(HandledMessageType, new InvalidOperationException(GetString2(-1804183236)), false);
					}
					default:
					{
						NLogger.Warn($"{GetString2(-1804183285)}{info.CommandID}", GetString2(-1804183517), 42);
						return ProtobufMessageResponse.CreateSkippedResponse(HandledMessageType);
					}
				}
			}
			catch (Exception ex)
			{
				NLogger.Error($"{GetString2(-1804181826)}{HandledMessageType}{GetString2(-1804182204)}", ex, GetString2(-1804183517), 48);
			}
			return ProtobufMessageResponse.CreateFailureResponse(HandledMessageType, new Exception($"{GetString2(-1804181858)}{HandledMessageType}{GetString2(-1804182204)}"), false);
		}
}
