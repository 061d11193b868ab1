/// <summary>
/// Stands for the hidden string table: each id's own digits come back as its text, and the named
/// text its own name.
/// </summary>
internal static class StringResources
{
    public static string LIB_OPEN_DOCUMENT_SUFFIX => nameof(LIB_OPEN_DOCUMENT_SUFFIX);

    public static string Get(int id) => id.ToString();

    public static string bfz(int id) => id.ToString();

    public static string Decode(int id) => id.ToString();
}
