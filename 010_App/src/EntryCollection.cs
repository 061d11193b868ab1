using System.Collections.Generic;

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
}//class end
