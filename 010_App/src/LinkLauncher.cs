using System.Diagnostics;
using System.IO;
using Zaltaria.NLogger;

/// <summary>
/// A book's or issue's location: opened with the program the system gives it, or removed from the
/// disk once the book is gone.
/// </summary>
internal static class LinkLauncher
{
    public static void Open(string url, string id)
    {
        NLogger.Info($"Opening {url} of {id}");
        Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
    }

    /// <summary>
    /// Removes the location's file or folder, when it is still there.
    /// </summary>
    public static void Remove(string url, string id)
    {
        NLogger.Info($"Removing {url} of {id}");
        if (File.Exists(url))
        {
            File.Delete(url);
        }
        else if (Directory.Exists(url))
        {
            Directory.Delete(url, true);
        }
    }
}
