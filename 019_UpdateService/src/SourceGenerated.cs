/*
 * Supplies a compile-time generated, case-insensitive regex that detects names ending in .exe or
 * .dll, and a source-generated JSON context for serializing NvdaMessage.
 */
using CommonLib.Models.PipeMessages.Nvda;
using System.Text.Json.Serialization;

internal static partial class RegexPatterns {
    /// <summary>
    /// Both alternatives are anchored with $, so "Setup.EXE" matches but "setup.exe.bak" does not.
    /// </summary>
    [System.Text.RegularExpressions.GeneratedRegex("\\.exe$|\\.dll$", System.Text.RegularExpressions.RegexOptions.IgnoreCase)]
    public static partial System.Text.RegularExpressions.Regex ExeOrDllRegex();
}

[System.Text.Json.Serialization.JsonSerializable(typeof(global::CommonLib.Models.PipeMessages.Nvda.NvdaMessage))]
public sealed partial class NvdaMessageJsonContext : global::System.Text.Json.Serialization.JsonSerializerContext
{
}
