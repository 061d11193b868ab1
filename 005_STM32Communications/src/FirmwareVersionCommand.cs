using System;
using System.Runtime.CompilerServices;
using Zaltaria.NLogger;
using STM32Communications.HidInterface.Enums;
using STM32Communications.HidInterface.Models;
using STM32Communications.Models.Versions;

#nullable disable
/// <summary>
/// Turns NRF_VERSION_INFO replies into a VersionInfoModel holding the firmware version.
/// </summary>
internal sealed class FirmwareVersionCommand : 
#nullable enable
WorkerFromDevice
{
  [SpecialName]
  public override 
  #nullable disable
  MessageType HandledMessageType() => MessageType.NRF_VERSION_INFO;

  public override 
  #nullable enable
  ProtobufMessageResponse ParseResponse(byte[] data, 
  #nullable disable
  MessageKey? lastCommand)
  {
    try
    {
      MessageType? lastCommandType = lastCommand.HasValue ? new MessageType?(lastCommand.GetValueOrDefault().Type) : new MessageType?();
      MessageType messageType = this.HandledMessageType();
      // A reply is parsed only when the last command sent had this same type; a null lastCommand
      // also fails this check and yields a skipped response, not a failure.
      if (!(lastCommandType.GetValueOrDefault() == messageType & lastCommandType.HasValue))
      {
        NLogger.Warn($"{StringTable.GetString2(-1804188368)}{this.HandledMessageType()}{StringTable.GetString2(-1804187806)}{this.HandledMessageType()}{StringTable.GetString2(-1804187839)}", StringTable.GetString2(-1804187729), 19);
        return ProtobufMessageResponse.CreateSkippedResponse(this.HandledMessageType());
      }
      // If ParseFrom throws on malformed data, the catch below handles it.
      VersionInfo.VersionInfo versionInfo = VersionInfo.VersionInfo.Parser.ParseFrom(data);
      FirmwareVersionModel firmwareVer = new FirmwareVersionModel()
      {
        Major = versionInfo.FirmwareVersion.Major,
        Minor = versionInfo.FirmwareVersion.Minor,
        Patch = versionInfo.FirmwareVersion.Patch,
        Build = versionInfo.FirmwareVersion.Build
      };
      return ProtobufMessageResponse.CreateSuccessResponse(this.HandledMessageType(), new VersionInfoModel(firmwareVer), false);
    }
    catch (Exception ex)
    {
      NLogger.Error($"{StringTable.GetString2(-1804181826)}{this.HandledMessageType()}{StringTable.GetString2(-1804182204)}", ex, StringTable.GetString2(-1804187729), 36);
    }
    // Reached only after an exception, so the caller gets a failure response instead of the
    // exception.
    return ProtobufMessageResponse.CreateFailureResponse(this.HandledMessageType(), new InvalidOperationException($"{StringTable.GetString2(-1804181858)}{this.HandledMessageType()}{StringTable.GetString2(-1804182204)}"), false);
  }
}
