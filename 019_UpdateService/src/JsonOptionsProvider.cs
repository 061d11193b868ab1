using System.Text.Json;

/// <summary>
/// The options the NVDA updater's messages are read with: those of their generated context.
/// </summary>
internal sealed class JsonOptionsProvider
{
    private static readonly JsonOptionsProvider Instance = new();

    public static JsonOptionsProvider Default() => Instance;

    public JsonSerializerOptions GetOptions() => NvdaMessageJsonContext.Default.Options;
}
