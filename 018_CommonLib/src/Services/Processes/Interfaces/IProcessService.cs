/*
 * StartProcess and CreateProcess each have three overloads, adding an argument list and then a
 * useShell flag. Every overload returns an IDisposable IProcessHandle, whose ExitCode can be
 * compared with the ProcessConstants values.
 */
namespace CommonLib.Services.Processes.Interfaces
{
    public interface IProcessService
    {
        IProcessHandle StartProcess(string filePath);
        IProcessHandle StartProcess(string filePath, List<string> arguments);
        IProcessHandle StartProcess(string filePath, List<string> arguments, bool useShell);

        IProcessHandle CreateProcess(string filePath);
        IProcessHandle CreateProcess(string filePath, List<string> arguments);
        IProcessHandle CreateProcess(string filePath, List<string> arguments, bool useShell);
    }
}
