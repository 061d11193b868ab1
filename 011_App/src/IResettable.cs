/// <summary>
/// Contract with one member, ResetState, separate from IStatefulItem's own Reset.
/// </summary>
internal interface IResettable
{
    void ResetState();
}
