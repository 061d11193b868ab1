/*
 * Defines the payloads tied to the "nvda" envelope type. NvdaMessage reports a status, writing
 * MessageType as its enum name and ErrorCode as a number in JSON; NvdaUpdateMessage holds the
 * update and log paths and wraps itself in an envelope tagged "nvda".
 */
using CommonLib.Helpers;
using CommonLib.Resources;
using CommonLib.Services.Nvda;
using Zaltaria.NLogger;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CommonLib.Models.PipeMessages.Nvda;

public class NvdaMessage
{
    public NvdaMessage() { }

    [JsonConverter(typeof(JsonStringEnumConverter<NvdaMessageType>))]
    public NvdaMessageType MessageType { get; set; }
    public string Message { get; set; } = string.Empty;
    [JsonConverter(typeof(JsonNumberEnumConverter<NvdaErrors>))]
    public NvdaErrors ErrorCode { get; set; }

    public override string ToString()
    {
        return $"{MessageType} Message:{Message} Error:{ErrorCode}";
    }
}

public class NvdaUpdateMessage
{
    public NvdaUpdateMessage() { }

    public string NvdaUpdatePath { get; set; } = string.Empty;
    public string UpdateLogPath { get; set; } = string.Empty;

    public string GetLogPath()
    {
        // A blank UpdateLogPath falls back to UpdateService.NvdaUpdateDir; either way the fixed
        // NvdaUpdateLogFile name is appended, e.g. "C:\logs" gives "C:\logs\" plus that name.
        return string.IsNullOrWhiteSpace(UpdateLogPath) ? Path.Combine(UpdateService.NvdaUpdateDir, UpdateService.NvdaUpdateLogFile)
            : Path.Combine(UpdateLogPath, UpdateService.NvdaUpdateLogFile);
    }

    public IncomingUpdateMessage ToIncomingMessage()
    {
        IncomingUpdateMessage incomingMessage = new()
        {
            Type = "nvda",
            SerializedMessage = JsonSerializer.Serialize(this, null as JsonSerializerOptions)
        };
        return incomingMessage;
    }
}
