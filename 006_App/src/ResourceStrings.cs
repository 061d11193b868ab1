/// <summary>
/// Stands for the hidden string table: each id's own digits come back as its text.
/// </summary>
internal static class ResourceStrings
{
    public static string GetString(int id) => id.ToString();
}
