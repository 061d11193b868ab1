using System.Text.RegularExpressions;

/// <summary>
/// The heading counter an audio book's page shows: "3 of 10".
/// </summary>
internal static partial class ReaderPatterns
{
    [GeneratedRegex(@"\d+ of \d+")]
    public static partial Regex HeadingCounterRegex();
}
