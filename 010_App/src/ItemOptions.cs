/// <summary>
/// All options start at their defaults: false, or null.
/// </summary>
public sealed class ItemOptions
{
    private bool _isEnabled;
    private bool _isVisible;
    private string? _text;
    private PageLayout? _layout;

    /// <summary>
    /// The window's background colour in HTML form; empty gives white.
    /// </summary>
    public string? GetBackgroundColor() => _text;

    public PageLayout GetLayout() => _layout ?? PageLayout.Default;
}
