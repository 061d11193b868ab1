/// <summary>
/// Anything that can be told to refresh itself through one parameterless call.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
