[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCode]
internal sealed class LocalizedStrings
{
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal LocalizedStrings()
    {
    }

    /// <summary>
    /// The keyboard gestures of the editor's find commands, as the braille documents library gives
    /// them.
    /// </summary>
    internal static string FindReplaceGesture() => BrailleReaderLib.Resources.Shortcuts.QwertyShortcuts.FindReplaceShortcut;

    internal static string FindNextGesture() => BrailleReaderLib.Resources.Shortcuts.QwertyShortcuts.FindNextShortcut;

    internal static string FindPreviousGesture() => BrailleReaderLib.Resources.Shortcuts.QwertyShortcuts.FindPreviousShortcut;

    /// <summary>
    /// Opening a page in the browser has no keyboard gesture of its own.
    /// </summary>
    internal static string OpenPageInBrowserGesture() => string.Empty;
}
