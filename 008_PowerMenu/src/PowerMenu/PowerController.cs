using CommonLib.Utils;

namespace PowerMenu;

/// <summary>
/// The context menus' Win+C entry and the Win+C key: sends the Win+C shortcut on to the system.
/// </summary>
internal static class PowerController
{
    private const byte VirtualKeyLeftWindows = 0x5B;
    private const byte VirtualKeyC = 0x43;
    private const uint KeyEventKeyUp = 0x2;

    public static void Execute()
    {
        SendWinCShortcut();
    }

    /// <summary>
    /// Windows goes down before C and comes up after it, so the target sees the chord.
    /// </summary>
    public static void SendWinCShortcut()
    {
        WindowsApi.KeybdEvent(VirtualKeyLeftWindows, 0, 0, 0);
        WindowsApi.KeybdEvent(VirtualKeyC, 0, 0, 0);
        WindowsApi.KeybdEvent(VirtualKeyC, 0, KeyEventKeyUp, 0);
        WindowsApi.KeybdEvent(VirtualKeyLeftWindows, 0, KeyEventKeyUp, 0);
    }
}
