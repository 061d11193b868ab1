/// <summary>
/// The reading mode kept for a book.
/// </summary>
public enum LoadOptions
{
    Default,
    TextOnly,
    TextAndAudio
}
