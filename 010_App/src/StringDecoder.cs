/// <summary>
/// Stands for the hidden string table: each id's own digits come back as its text.
/// </summary>
internal static class StringDecoder
{
    public static string Decode(int id) => id.ToString();

    public static string bfz(int id) => id.ToString();
}
