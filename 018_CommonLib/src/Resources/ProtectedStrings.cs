namespace CommonLib.Resources;

/// <summary>
/// Stands for the hidden string table: each id's own digits come back as its text.
/// </summary>
internal static class ProtectedStrings
{
    public static string Get(int id) => id.ToString();
}
