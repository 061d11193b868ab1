/// <summary>
/// Activity ids of the screen-reader notifications the views raise.
/// </summary>
internal sealed class LocalizableString
{
    public static LocalizableString Instance { get; } = new LocalizableString();

    public string Reading => "Reading";
}
