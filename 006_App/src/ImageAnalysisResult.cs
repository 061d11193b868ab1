/*
 * Newtonsoft.Json binds each string property to the lowercase JSON key in its attribute; the
 * "type" key lands in Kind.
 */
using Newtonsoft.Json;

public sealed class ImageAnalysisResult
{
    [JsonProperty("type")]
    public string Kind { get; set; }
    [JsonProperty("image")]
    public string Image { get; set; }
    [JsonProperty("info")]
    public string Info { get; set; }
    [JsonProperty("analysis")]
    public string Analysis { get; set; }
    [JsonProperty("expressions")]
    public string Expressions { get; set; }
    [JsonProperty("lines")]
    public string Lines { get; set; }
}
