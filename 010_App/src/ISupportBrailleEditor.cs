/// <summary>
/// Marks a view model the braille text editor shows.
/// </summary>
public interface ISupportBrailleEditor
{
}
