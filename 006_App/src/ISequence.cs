/// <summary>
/// A value holder whose GetEnumerator returns a typed IIterator rather than a plain enumerator.
/// </summary>
internal interface ISequence<T> : IValueHolder
{
    IIterator<T> GetEnumerator();
}
