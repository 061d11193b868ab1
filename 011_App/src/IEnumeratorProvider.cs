/// <summary>
/// Resettable stateful item whose GetState hides the object version and returns T.
/// </summary>
internal interface IEnumeratorProvider<T> : IStatefulItem, IResettable
{
    new T GetState();
}
