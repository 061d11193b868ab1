/// <summary>
/// Stands for the second hidden string table: each id's own digits come back as its text.
/// </summary>
internal static class StringLookup
{
    public static string GetString(int id) => id.ToString();
}
