/*
 * Carries a process's integer exit code as event arguments.
 */
namespace CommonLib.Services.Processes.Events
{
    public class ProcessExitedEventArgs : EventArgs
    {
        public ProcessExitedEventArgs(int ExitCode)
        {
            this.ExitCode = ExitCode;
        }

        public int ExitCode { get; }
    }
}
