/// <summary>
/// Hidden strings: each id gives back its own digits, so no text is recovered.
/// </summary>
internal static class StringTable
{
    public static string Get(int id) => id.ToString();

    public static string GetString(int id) => id.ToString();

    public static string dje_zG3ZYTM5X_ejd(int id) => id.ToString();
}
