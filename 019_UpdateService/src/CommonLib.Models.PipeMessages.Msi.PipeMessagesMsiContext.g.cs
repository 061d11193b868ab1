using System.Text.Json.Serialization;
using CommonLib.Models.PipeMessages.Msi;

[JsonSerializable(typeof(MsiMessage))]
public sealed partial class MsiJsonContext : JsonSerializerContext
{
}
