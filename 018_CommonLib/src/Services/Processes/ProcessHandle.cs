using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

using CommonLib.Services.Processes.Events;
using CommonLib.Services.Processes.Interfaces;

namespace CommonLib.Services.Processes;

/// <summary>
/// Wraps a <see cref="Process"/> as an <see cref="IProcessHandle"/>.
/// </summary>
internal sealed class ProcessHandle : IProcessHandle
{
    private readonly Process _process;

    public ProcessHandle(Process process)
    {
        _process = process;
        _process.Exited += (_, _) => Exited?.Invoke(this, new ProcessExitedEventArgs(_process.ExitCode));
    }

    public int Id => _process.Id;
    public string Name => _process.ProcessName;
    public bool HasExited => _process.HasExited;
    public int? ExitCode => _process.HasExited ? _process.ExitCode : null;

    public event EventHandler<ProcessExitedEventArgs> Exited;

    public void Kill() => _process.Kill();
    public void Start() => _process.Start();
    public void WaitForExit() => _process.WaitForExit();
    public Task WaitForExitAsync(CancellationToken cancellationToken = default) => _process.WaitForExitAsync(cancellationToken);
    public void Dispose() => _process.Dispose();
}
