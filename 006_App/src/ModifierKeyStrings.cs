/// <summary>
/// The keyboard half of the context menus' gesture texts (LocalizedStrings holds the braille half
/// under the same numbers): the keys ItemListView and the expression editor handle.
/// </summary>
internal static class ModifierKeyStrings
{
    internal static string GetText01() => "Ctrl+H";
    internal static string GetText02() => "Ctrl+Del";
    internal static string GetText03() => "Del";
    internal static string GetText04() => "Ctrl+K";
    internal static string GetText06() => "Ctrl+E";
    internal static string GetText07() => "Ctrl+S";
    internal static string GetText08() => "Alt+S";
    internal static string GetText10() => "Ctrl+O";
    internal static string GetText11() => "Ctrl+I";
    internal static string GetText12() => "Enter";
    internal static string GetText13() => "Ctrl+N";
    internal static string GetText14() => "Ctrl+T";
}
