/// <summary>
/// The braille keystrokes of the editor's commands, as the braille documents library gives them;
/// closing and opening a page in the browser have no keystroke of their own.
/// </summary>
internal static class LocalizedStrings2
{
    public static string KeystrokeClose() => string.Empty;

    public static string KeystrokeOpenPageInBrowser() => string.Empty;

    public static string KeystrokeFindReplace() => BrailleReaderLib.Resources.Shortcuts.BrailleShortcuts.FindReplaceShortcut;

    public static string KeystrokeFindNext() => BrailleReaderLib.Resources.Shortcuts.BrailleShortcuts.FindNextShortcut;

    public static string KeystrokeFindPrevious() => BrailleReaderLib.Resources.Shortcuts.BrailleShortcuts.FindPreviousShortcut;
}
