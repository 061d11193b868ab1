/*
 * Describes an MSI request for an app: its id, action, optional installer path and version.
 * IsValid requires a non-blank app id, a non-blank MSI path and a defined action, logging a
 * warning otherwise; ToIncomingMessage wraps the JSON form in an envelope tagged "msi".
 */
using Zaltaria.NLogger;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CommonLib.Models.PipeMessages.Msi;

public class MsiMessage
{
    public MsiMessage(string appId, MsiAction action, string? msiPath = null, string? version = null)
    {
        AppId = appId;
        Version = version;
        Action = action;
        MsiPath = msiPath;
    }

    [JsonPropertyName("AppId")]
    public string AppId { get; }

    [JsonPropertyName("Version")]
    public string? Version { get; }

    [JsonPropertyName("Action")]
    public MsiAction Action { get; }

    [JsonPropertyName("MsiPath")]
    public string? MsiPath { get; }

    public bool IsValid()
    {
        if (string.IsNullOrWhiteSpace(AppId) || string.IsNullOrWhiteSpace(MsiPath))
        {
            NLogger.Warn($"x AppId {AppId} or Msi Path {MsiPath} is empty", "IsValid", 27);
            return false;
        }
        // Check enum valid values
        if (!Enum.IsDefined(typeof(MsiAction), Action))
        {
            NLogger.Warn($"x MSI Action not support <{Action}>", "IsValid", 33);
            return false;
        }
        return true;
    }

    public IncomingUpdateMessage ToIncomingMessage()
    {
        // Default options write Action as its number, since no enum converter is attached.
        IncomingUpdateMessage incomingMessage = new()
        {
            Type = "msi",
            SerializedMessage = JsonSerializer.Serialize(this, null as JsonSerializerOptions)
        };
        return incomingMessage;
    }
}
