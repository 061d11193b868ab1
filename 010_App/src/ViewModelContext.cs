using System;

/// <summary>
/// What the program's screens share while it runs; it is released when the program exits.
/// </summary>
public sealed class ViewModelContext : IDisposable
{
    public void Dispose()
    {
    }
}
