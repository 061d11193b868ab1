using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[DebuggerNonUserCode]
internal sealed class LocalizedStrings
{
    private static ResourceManager resourceManager;
    private static CultureInfo resourceCulture;

    internal LocalizedStrings()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        if (resourceManager == null)
        {
            resourceManager = new ResourceManager(ResourceStringLoader.GetString(668614530), typeof(LocalizedStrings).Assembly);
        }
        return resourceManager;
    }

    internal static CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    internal static void SetCulture(CultureInfo value)
    {
        resourceCulture = value;
    }

    internal static string GetStringResource01()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668614587), resourceCulture);
    }

    internal static string GetStringResource02()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668614608), resourceCulture);
    }

    internal static string GetStringResource03()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668614629), resourceCulture);
    }

    internal static string GetStringResource04()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668614402), resourceCulture);
    }

    internal static string GetStringResource05()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668614429), resourceCulture);
    }

    internal static string GetStringResource06()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668614459), resourceCulture);
    }

    internal static string GetStringResource07()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668614485), resourceCulture);
    }

    internal static string GetStringResource08()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668614510), resourceCulture);
    }

    internal static string GetStringResource09()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668613768), resourceCulture);
    }

    internal static string GetStringResource10()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668613795), resourceCulture);
    }

    internal static string GetStringResource11()
    {
        return GetResourceManager().GetString(ResourceStringLoader.GetString(668613819), resourceCulture);
    }

    internal static string OptionsShortcut()
    {
        return GetResourceManager().GetString("OptionsShortcut", resourceCulture);
    }

    internal static string RefreshShortcut()
    {
        return GetResourceManager().GetString("RefreshShortcut", resourceCulture);
    }
}
