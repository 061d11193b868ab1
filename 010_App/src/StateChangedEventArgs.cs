public sealed class StateChangedEventArgs: global::System.EventArgs
{
    private readonly bool state;

    public StateChangedEventArgs(bool state)
    {
        this.state = state;
    }

    public bool IsPlaying() => state;
}
