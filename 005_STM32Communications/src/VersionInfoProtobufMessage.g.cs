using System;
using static StringTable;
using Zaltaria.NLogger;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;
using STM32Communications.Models.Versions;

#nullable enable

internal sealed class VersionInfoProtobufMessage : ReceivedMessageHandlerBase
{
	public VersionInfoProtobufMessage() { }

		public override MessageType HandledMessageType => MessageType.STM_VERSION_INFO;

		public override ProtobufMessageResponse HandleReceivedMessage(byte[] data, MessageKey? request)
		{
			try
			{
				if (request?.Type != HandledMessageType)
				{
					NLogger.Warn($"{GetString2(-1804188368)}{HandledMessageType}{GetString2(-1804187806)}{HandledMessageType}{GetString2(-1804187839)}", GetString2(-1804189650), 20);
					return ProtobufMessageResponse.CreateSkippedResponse(HandledMessageType);
				}
				VersionInfo.VersionInfo info = VersionInfo.VersionInfo.Parser.ParseFrom(data);
				FirmwareVersionModel firmware = new() { Major = info.FirmwareVersion.Major, Minor = info.FirmwareVersion.Minor, Patch = info.FirmwareVersion.Patch, Build = info.FirmwareVersion.Build };
				string productName = info.HardwareVersion is not null ? System.Text.Encoding.ASCII.GetString(info.HardwareVersion.ProductName.ToByteArray()) : string.Empty;
				string boardRevision = info.HardwareVersion is not null ? System.Text.Encoding.ASCII.GetString(info.HardwareVersion.BoardRevision.ToByteArray()) : string.Empty;
				HardwareVersionModel hardware = new() { ProductName = productName, BoardRevision = boardRevision };
				return ProtobufMessageResponse.CreateSuccessResponse(HandledMessageType, new VersionInfoModel(firmware, hardware), false);
			}
			catch (Exception ex)
			{
				NLogger.Error($"{GetString2(-1804181826)}{HandledMessageType}{GetString2(-1804182204)}", ex, GetString2(-1804189650), 41);
			}
			return ProtobufMessageResponse.CreateFailureResponse(HandledMessageType, new InvalidOperationException($"{GetString2(-1804181858)}{HandledMessageType}{GetString2(-1804182204)}"), false);
		}
}
