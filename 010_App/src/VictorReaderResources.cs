/// <summary>
/// The magazine list's parameter that asks it to load the magazines again.
/// </summary>
internal static class VictorReaderResources
{
    public const string arg_refresh = nameof(arg_refresh);
}
