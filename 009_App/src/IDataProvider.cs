/// <summary>
/// Source that reports whether it holds data, hands it out untyped, and resets.
/// </summary>
internal interface IDataProvider
{
    bool HasData();
    object GetData();
    void Reset();
}
