/// <summary>
///   A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class LocalizedStrings {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal LocalizedStrings() {
    }
    
    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStrings.GetString(-1188425440), typeof(LocalizedStrings).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    /// <summary>
    ///   Returns the culture used for all resource lookups of this class.
    /// </summary>
    internal static global::System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    internal static void SetResourceCulture(global::System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }
    
    internal static string GetText01() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188421921), resourceCulture);
    }
    
    internal static string GetText02() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188421898), resourceCulture);
    }
    
    internal static string GetText03() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188422002), resourceCulture);
    }
    
    internal static string GetText04() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188421989), resourceCulture);
    }
    
    internal static string GetText05() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188421954), resourceCulture);
    }
    
    internal static string GetText06() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188422064), resourceCulture);
    }
    
    internal static string GetText07() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188422035), resourceCulture);
    }
    
    internal static string GetText08() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188422141), resourceCulture);
    }
    
    internal static string GetText09() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188422105), resourceCulture);
    }
    
    internal static string GetText10() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188422083), resourceCulture);
    }
    
    internal static string GetText11() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188421679), resourceCulture);
    }
    
    internal static string GetText12() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188421644), resourceCulture);
    }
    
    internal static string GetText13() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188421759), resourceCulture);
    }
    
    internal static string GetText14() {
        return GetResourceManager().GetString(ResourceStrings.GetString(-1188421729), resourceCulture);
    }
}
