/// <summary>
/// Marks a view model that edits a braille document.
/// </summary>
public interface ISupportBrailleEditor
{
}
