using System.Collections.Generic;
using System.Linq;

/// <summary>
/// EntryCollection.cs - 阅读位置集合
/// Collection of reading positions
/// </summary>
public sealed class EntryCollection
{
    /// <summary>
    /// The collection starts unloaded with an empty position list.
    /// </summary>
    private bool _isLoaded;
    private readonly List<ReadingPosition> _positions = new List<ReadingPosition>();

    public void Add(ReadingPosition position)
    {
        _positions.Add(position);
        _isLoaded = true;
    }

    /// <summary>
    /// The key whose range holds the character index, or null.
    /// </summary>
    public PositionKey GetKeyAt(int index)
    {
        return _positions.SelectMany(position => position.GetPositionKeys()).FirstOrDefault(key => index >= key.Start && index <= key.End);
    }

    /// <summary>
    /// The position whose key holds the character index, or null.
    /// </summary>
    public ReadingPosition GetReport(int index)
    {
        return _positions.FirstOrDefault(position => position.GetPositionKeys().Any(key => index >= key.Start && index <= key.End));
    }

    public IEnumerable<PositionKey> GetKeys() => _positions.SelectMany(position => position.GetPositionKeys());

    public void Clear()
    {
        _positions.Clear();
        _isLoaded = false;
    }
}//class end
