/// <summary>
/// Hidden strings: each id gives back its own digits, so no text is recovered.
/// </summary>
internal static class StringLookup
{
    public static string Get(int id) => id.ToString();
}
