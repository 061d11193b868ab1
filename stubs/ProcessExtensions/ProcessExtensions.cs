// Stand-in for murrayju.ProcessExtensions, which no registry serves: the service calls it to start a
// program in the signed-in user's session. Here the program starts as the user running the caller.
using System.Diagnostics;

namespace murrayju.ProcessExtensions;

public static class ProcessExtensions
{
    /// <summary>
    /// Starts the program with the given arguments and answers whether it started.
    /// </summary>
    public static bool StartProcessAsCurrentUser(string appPath, string cmdLine)
    {
        using Process? process = Process.Start(appPath, cmdLine);
        return process != null;
    }
}
