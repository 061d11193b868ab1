namespace FileManagerLib.ViewModels;

internal static class Globals
{
    /// <summary>
    /// The tag the file manager's log lines carry.
    /// </summary>
    public const string NLogTag = "FileManagerLib";
}
