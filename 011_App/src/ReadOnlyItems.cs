using System.Collections.ObjectModel;

/// <summary>
/// A fixed list of items, as a collection expression builds it.
/// </summary>
internal sealed class ReadOnlyItems<T>(IList<T> items) : ReadOnlyCollection<T>(items)
{
}
