/// <summary>
/// All options start at their defaults: false, or null.
/// </summary>
public sealed class ItemOptions
{
    private bool _isEnabled;
    private bool _isVisible;
    private string? _text;
    private PageLayout? _layout;
}
