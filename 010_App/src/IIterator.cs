/// <summary>
/// Non-generic cursor: MoveNext advances, GetCurrent returns an object, and Reset rewinds.
/// </summary>
internal interface IIterator
{
    bool MoveNext();

    object GetCurrent();

    void Reset();
}
