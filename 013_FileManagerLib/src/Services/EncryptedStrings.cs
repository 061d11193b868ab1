namespace FileManagerLib.Services;

/// <summary>
/// Hidden strings: none is decoded; each id gives back its own digits as the text.
/// </summary>
internal static class EncryptedStrings
{
    public static string Get(int id) => id.ToString();
}
