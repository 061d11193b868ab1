namespace App.Menus;

/// <summary>
/// Hidden gesture texts with no id: none is decoded; each gives back the digits of its name, or
/// its name when it has none.
/// </summary>
internal static class ModifierGestureText
{
    public static string GetText() => "Text";

    public static string GetText022() => "022";

    public static string GetText083() => "083";

    public static string GetCommand3Title() => "3";
}
