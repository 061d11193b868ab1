/// <summary>
/// Hidden setting names: none is decoded; each id gives back its own digits as the name.
/// </summary>
internal static class StringDecoder
{
    public static string GetString(int id) => id.ToString();
}
