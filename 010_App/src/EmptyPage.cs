/// <summary>
/// An IBookInfoSource that adds no members of its own.
/// </summary>
public sealed class EmptyPage : IBookInfoSource
{
}
