/// <summary>
/// Exposes a stateful item; IEnumerableProvider extends this contract with typed enumerators.
/// </summary>
internal interface IStateProvider
{
    IStatefulItem GetStateItem();
}
