/// <summary>
/// State provider that also hands out typed enumerator providers over T.
/// </summary>
internal interface IEnumerableProvider<T> : IStateProvider
{
    IEnumeratorProvider<T> GetEnumerator();
}
