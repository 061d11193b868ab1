/// <summary>
/// Hidden strings: none is decoded; each id gives back its own digits as the text.
/// </summary>
internal static class LocalStrings
{
    public static string GetLocalStr(int id) => id.ToString();
}
