/// <summary>
/// Strongly typed accessor for a resource set. It lazily creates a ResourceManager whose base name
/// comes from ResourceStringLoader, keeps an optional culture override, and offers seven getters
/// that each look up one key. The culture set through SetResourceCulture applies to every later
/// lookup, and while it is null, ResourceManager uses the current UI culture.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class UiStrings {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal UiStrings() {
    }
    
    /// <summary>
    /// Created on the first call and cached in resourceMan. There is no lock, so concurrent first
    /// calls may each build one, and the last write is kept.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if ((resourceMan == null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStringLoader.GetString(-1811929752), typeof(UiStrings).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }

    internal static global::System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }

    /// <summary>
    /// Passing null makes later lookups fall back to the current UI culture.
    /// </summary>
    internal static void SetResourceCulture(global::System.Globalization.CultureInfo value) {
        resourceCulture = value;
    }

    /// <summary>
    /// ResourceManager.GetString returns null when the key is found neither in the chosen culture
    /// nor in any fallback, and each getter passes that null on.
    /// </summary>
    internal static string ResourceText1() {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811930613), resourceCulture);
    }

    internal static string ResourceText2() {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811930605), resourceCulture);
    }

    internal static string ResourceText3() {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929627), resourceCulture);
    }

    internal static string ResourceText4() {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929650), resourceCulture);
    }
    
    internal static string ResourceText5() {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929685), resourceCulture);
    }
    
    internal static string ResourceText6() {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929666), resourceCulture);
    }
    
    internal static string ResourceText7() {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(-1811929721), resourceCulture);
    }
}
