namespace Program.Tests;

/// <summary>
/// Records what an async void command posts back, as the WPF dispatcher would.
/// </summary>
internal sealed class PostedErrors : SynchronizationContext
{
    public readonly List<Exception> Errors = [];
    public override void Post(SendOrPostCallback d, object? state)
    {
        try { d(state); } catch (Exception e) { Errors.Add(e); }
    }
}
