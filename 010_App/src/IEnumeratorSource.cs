/// <summary>
/// Hands out an IIterator through its single CreateIterator method.
/// </summary>
internal interface IEnumeratorSource
{
    IIterator CreateIterator();
}
