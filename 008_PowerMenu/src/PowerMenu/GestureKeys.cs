namespace PowerMenu;

/// <summary>
/// The keyboard shortcuts the context menus show beside their entries, as the views and the
/// other programs handle them (Ctrl+F12 and Ctrl+Alt+O are sent on to other programs). Clear and
/// Refresh have no key.
/// </summary>
internal static class GestureKeys
{
    public static string PinApp() => "Ctrl+M";

    public static string PinSelectedApp() => PinApp();

    public static string Options() => "Ctrl+Alt+O";

    public static string OpenPreferences() => Options();

    public static string ControlF12() => "Ctrl+F12";

    public static string OpenActions() => ControlF12();

    public static string ProcessCommand() => "Win+K";

    public static string SearchApps() => ProcessCommand();

    public static string PowerAction() => "Win+C";

    public static string NotifyChanges() => PowerAction();

    public static string Search() => "Ctrl+F";

    public static string Refresh() => string.Empty;

    public static string Clear() => Refresh();
}
