/*
 * Wraps one OS process: its id, name and exit state, plus kill, start, waits and an Exited event.
 * The interface is IDisposable, so dispose each handle; ExitCode is nullable.
 */
using System.Threading;
using System.Threading.Tasks;

using CommonLib.Services.Processes.Events;

namespace CommonLib.Services.Processes.Interfaces
{
    public interface IProcessHandle : IDisposable
    {
        int Id { get; }
        string Name { get; }
        bool HasExited { get; }
        int? ExitCode { get; }
        void Kill();
        void Start();
        void WaitForExit();
        Task WaitForExitAsync(CancellationToken cancellationToken = default);

        event EventHandler<ProcessExitedEventArgs> Exited;
    }
}
