using Newtonsoft.Json;

/// <summary>
/// One expression as the graph page gets it (id and config) and reports it back (id, hidden and
/// colour).
/// </summary>
public sealed class ExpressionData
{
    [JsonProperty("id")]
    public string Id { get; set; }
    [JsonProperty("config")]
    public ExpressionState Config { get; set; }
    [JsonProperty("hidden")]
    public bool? Hidden { get; set; }
    [JsonProperty("color")]
    public string Color { get; set; }
}
