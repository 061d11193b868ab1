using System.Diagnostics;

/// <summary>
/// A top-level window the window switcher lists, with the process that owns it. Disposing it
/// releases the process.
/// </summary>
public sealed class ProcessWindow(string title, Process process, nint windowHandle, bool isHackCenter) : IDisposable
{
    public string Title { get; } = title;

    /// <summary>
    /// True for the control center's own window.
    /// </summary>
    public bool IsHackCenter { get; } = isHackCenter;

    public Process GetProcess() => process;

    public nint GetWindowHandle() => windowHandle;

    public void Dispose() => process.Dispose();
}
