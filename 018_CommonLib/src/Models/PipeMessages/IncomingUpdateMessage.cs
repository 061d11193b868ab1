/*
 * Envelope for a pipe message: a type tag plus the payload's JSON text, which Deserialize turns
 * into a concrete message through JsonHelper.SafeDeserialize with source-generated metadata.
 */
using CommonLib.Helpers;
using CommonLib.Resources;
using Zaltaria.NLogger;
using System.Text.Json.Serialization.Metadata;

namespace CommonLib.Models.PipeMessages;

public class IncomingUpdateMessage
{
    public IncomingUpdateMessage() { }

    public string Type { get; set; } = string.Empty;
    public string SerializedMessage { get; set; } = string.Empty;

    public TMessage? Deserialize<TMessage>(JsonTypeInfo<TMessage> jsonTypeInfo) where TMessage : class
    {
        return JsonHelper.SafeDeserialize(SerializedMessage, jsonTypeInfo);
    }

    public bool IsValid()
    {
        // Rejects only when both fields are blank; a message with just one of them passes.
        if (string.IsNullOrWhiteSpace(Type) && string.IsNullOrWhiteSpace(SerializedMessage))
        {
            NLogger.Warn(Strings.TagInvalidIncomingMessage, nameof(IncomingUpdateMessage));
            return false;
        }
        return true;
    }
}
