namespace App.Views;

/// <summary>
/// Hidden texts. The members carry no id, so each gives back the number in its own name, or its
/// name where it has none; no text is recovered.
/// </summary>
internal static class ResourceStrings
{
    public static string DisplayText => nameof(DisplayText);

    public static string GetGenericMessage() => nameof(GetGenericMessage);

    public static string GetLocalizedText09() => "09";

    public static string GetLocalizedText10() => "10";

    public static string GetLocalizedText12() => "12";

    public static string GetLocalizedText14() => "14";

    public static string GetLocalizedText15() => "15";

    public static string GetLocalizedText17() => "17";

    public static string GetLocalizedText18() => "18";

    public static string GetLocalizedText19() => "19";

    public static string GetLocalizedText21() => "21";

    public static string GetLocalizedText25() => "25";

    public static string GetLocalizedText29() => "29";

    public static string GetLocalizedText30() => "30";
}
