/// <summary>
/// Holds five integer fields left at zero and a newly created entry collection.
/// </summary>
public sealed class StatisticsTracker
{
	private int _count;
	private int _index;
	private int _position;
	private int _length;
	private int _offset;
	private EntryCollection _entries = new EntryCollection();

	public StatisticsTracker()
	{
	}
}
