namespace App.Views;

/// <summary>
/// Hidden texts. The members carry no id, so each gives back the number in its own name; no text
/// is recovered.
/// </summary>
internal static class ResourceStrings
{
    public static string GetLocalizedText09() => "09";

    public static string GetLocalizedText15() => "15";

    public static string GetLocalizedText17() => "17";

    public static string GetLocalizedText18() => "18";

    public static string GetLocalizedText19() => "19";

    public static string GetLocalizedText21() => "21";
}
