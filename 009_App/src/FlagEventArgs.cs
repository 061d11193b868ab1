/// <summary>
/// EventArgs carrying one flag
/// </summary>
public sealed class FlagEventArgs : EventArgs
{
    private readonly bool _value;

    public FlagEventArgs(bool value)
    {
        _value = value;
    }

    public bool GetValue() => _value;
}
