namespace FileManagerLib.Services;

internal static class FileManagerResources
{
    /// <summary>
    /// The search pattern that matches every entry.
    /// </summary>
    public const string SearchAllPattern = "*";
}
