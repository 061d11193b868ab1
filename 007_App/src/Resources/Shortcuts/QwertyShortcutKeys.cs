/// <summary>
/// The qwerty keyboard gestures the editor's file menu shows (QwertyShortcutKeys.resx).
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class QwertyShortcutKeys {
    private static global::System.Resources.ResourceManager resourceMan;

    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if ((resourceMan == null)) {
            resourceMan = new global::System.Resources.ResourceManager("KeyBRF.Resources.Shortcuts.QwertyShortcutKeys", typeof(QwertyShortcutKeys).Assembly);
        }
        return resourceMan;
    }

    internal static string ResourceText1() => GetResourceManager().GetString("ResourceText1");
    internal static string ResourceText2() => GetResourceManager().GetString("ResourceText2");
    internal static string ResourceText3() => GetResourceManager().GetString("ResourceText3");
    internal static string ResourceText4() => GetResourceManager().GetString("ResourceText4");
    internal static string ResourceText5() => GetResourceManager().GetString("ResourceText5");
    internal static string ResourceText6() => GetResourceManager().GetString("ResourceText6");
}
