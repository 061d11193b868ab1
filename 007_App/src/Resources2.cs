/// <summary>
/// Gives lazy access to the assembly's embedded string resources and holds an optional culture
/// setting.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class Resources2 {
    /// <summary>
    /// Set on the first GetResourceManager call and reused afterwards.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;
    /// <summary>
    /// Stays null until SetCulture is called, so GetCulture returns null before then.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources2() {
    }
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        // The first call builds a ResourceManager tied to this assembly and the given base name,
        // and later calls return that same instance.
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("KeyBRF.Properties.dje_ZZ3XDPBAYXT6PNNL9XZMULPX4S49ZUTGH2ALZ94", typeof(Resources2).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal static void SetCulture(global::System.Globalization.CultureInfo value) {
        // Only stores the value, and within this class it is read back only through GetCulture.
        resourceCulture = value;
    }
}
