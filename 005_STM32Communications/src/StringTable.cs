/// <summary>
/// Hidden strings: each id gives back its own digits, so no text is recovered.
/// </summary>
internal static class StringTable
{
    public static string GetString2(int id) => id.ToString();
}
