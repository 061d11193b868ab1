/// <summary>
/// An internal class with no members or behavior.
/// </summary>
internal sealed class PlaceholderHelper
{
}
