namespace FileManagerLib.Services;

internal static class Platforms
{
    /// <summary>
    /// The source the Windows file operations name in their log lines.
    /// </summary>
    public const string Windows = "Windows";
}
