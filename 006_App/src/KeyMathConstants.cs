/// <summary>
/// The local graph page and the theme call the graph view model makes on it.
/// </summary>
internal static class KeyMathConstants
{
    public const string WebFolder = "Web";
    public const string WebIndexFile = "index.html";
    public const string DarkTheme = "dark";
    public const string LightTheme = "light";
    /// <summary>
    /// Ends with the opening of the quoted argument; the caller appends the theme and "');".
    /// </summary>
    public const string EditorSetTheme = "setTheme('";
}
