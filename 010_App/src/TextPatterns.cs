/// <summary>
/// A static class; as shown, it declares no members.
/// </summary>
internal static class TextPatterns
{
}
