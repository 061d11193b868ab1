/// <summary>
/// A BaseComponent subclass that adds no members of its own.
/// </summary>
public sealed class PlaceholderViewModel2 : BaseComponent
{
}
