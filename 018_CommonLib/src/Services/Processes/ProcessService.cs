using CommonLib.Services.Processes.Interfaces;

namespace CommonLib.Services.Processes;

using System.Diagnostics;

/// <summary>
/// An implementation of the process service interface.
/// </summary>
internal sealed class ProcessService : Interfaces.IProcessService
{
    /// <summary>
    /// Starts the specified executable using no command line arguments.
    /// </summary>
    /// <param name="exe">The path to the executable.</param>
    /// <returns>A started process handle.</returns>
	public IProcessHandle StartProcess(string exe)
	{
		// Each call builds a fresh empty list, which yields an empty Arguments string.
		return this.StartProcess(exe, []);
	}

    /// <summary>
    /// Starts the specified process with the given command line arguments without waiting for it to exit.
    /// </summary>
    /// <param name="exe">The path of the executable.</param>
    /// <param name="arguments">The command line arguments for the application to be executed.</param>
    /// <returns>The started process.</returns>
    public IProcessHandle StartProcess(string exe, List<string> arguments)
    {
        // Passes useShellExecute as true, matching the CreateProcess overloads.
        return this.StartProcess(exe, arguments, true);
    }

    /// <summary>
    /// Starts the specified process with the given command line arguments without waiting for it to exit.
    /// </summary>
    /// <param name="exe">The path of the executable.</param>
    /// <param name="arguments">The command line arguments for the application to be executed.</param>
    /// <param name="useShellExecute">Whether to use the operating system's shell in order to launch the process. True is most likely desired in all cases.</param>
    /// <returns>The started process.</returns>
    public IProcessHandle StartProcess(string exe, List<string> arguments, bool useShellExecute)
    {
        // CreateProcess only configures the process, and Start is what launches it.
        IProcessHandle processHandle = this.CreateProcess(exe, arguments, useShellExecute);
        processHandle.Start();
        return processHandle;
    }

    /// <summary>
    /// Creates the specified process with the given command line arguments with no exit handler set.
    /// </summary>
    /// <param name="exe">The path of the executable.</param>
    /// <returns>A process handle.</returns>
    public IProcessHandle CreateProcess(string exe)
    {
        return this.CreateProcess(exe, []);
    }

    /// <summary>
    /// Creates the specified process with the given command line arguments with no exit handler set.
    /// </summary>
    /// <param name="exe">The path of the executable.</param>
    /// <param name="arguments">The command line arguments for the application to be executed.</param>
    /// <returns>A process handle.</returns>
    public IProcessHandle CreateProcess(string exe, List<string> arguments)
    {
        return this.CreateProcess(exe, arguments, true);
    }

    /// <summary>
    /// Creates the specified process with the given command line arguments with no exit handler set.
    /// </summary>
    /// <param name="exe">The path of the executable.</param>
    /// <param name="arguments">The command line arguments for the application to be executed.</param>
    /// <param name="useShellExecute">Whether to use the operating system's shell in order to launch the process. True is most likely desired in all cases.</param>
    /// <returns>A process handle.</returns>
    public IProcessHandle CreateProcess(string exe, List<string> arguments, bool useShellExecute)
    {
        // EnableRaisingEvents must be true, or the process's Exited event never fires for a
        // handler attached later.
        Process process = new()
        {
            EnableRaisingEvents = true,
            StartInfo = new()
            {
                FileName = exe,
                Arguments = string.Join(" ", arguments),
                UseShellExecute = useShellExecute,
            },
        };
        return new ProcessHandle(process);
    }
}
