/// <summary>
/// Hidden strings: none is decoded; each id gives back its own digits as the text.
/// </summary>
internal static class StringResources
{
    public static string GetString(int id) => id.ToString();
}
