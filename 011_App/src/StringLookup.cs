/// <summary>
/// Hidden strings: none is decoded; each id gives back its own digits as the text.
/// </summary>
internal static class StringLookup
{
    public static string Get(int id) => id.ToString();

    public static string GetString(int id) => id.ToString();

    public static string dje_zGN2JQQLB_ejd(int id) => id.ToString();
}
