/// <summary>
/// The save dialog's filter for a file type: its name and its extension.
/// </summary>
internal static class TextPatterns
{
    public static string BuildFileFilter(string fileType) => $"{fileType}|*.{fileType}";
}
