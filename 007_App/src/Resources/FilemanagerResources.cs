/// <summary>
/// The file menu's texts (FilemanagerResources.resx).
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class FilemanagerResources {
    private static global::System.Resources.ResourceManager resourceMan;

    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if ((resourceMan == null)) {
            resourceMan = new global::System.Resources.ResourceManager("KeyBRF.Resources.FilemanagerResources", typeof(FilemanagerResources).Assembly);
        }
        return resourceMan;
    }

    internal static string NotImplementedWarningMessage => GetResourceManager().GetString("NotImplementedWarningMessage");
}
