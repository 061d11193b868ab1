/// <summary>
/// Item that reports readiness, exposes its state as an object, and can reset.
/// </summary>
internal interface IStatefulItem
{
    bool IsReady();
    object GetState();
    void Reset();
}
