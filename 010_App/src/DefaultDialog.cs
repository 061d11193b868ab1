/// <summary>
/// An empty sealed component deriving from BaseComponent, with nothing of its own.
/// </summary>
public sealed class DefaultDialog : BaseComponent
{
}
