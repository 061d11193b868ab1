using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace MonitorUi;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
public sealed class LocalizedMessages
{
	private static ResourceManager? resourceManager;

	private static CultureInfo? resourceCulture;

	internal LocalizedMessages()
	{
	}

	public static ResourceManager GetResourceManager()
	{
		if (resourceManager == null)
		{
			resourceManager = new ResourceManager("MonitorUi.LocalizedMessages", typeof(LocalizedMessages).Assembly);
		}
		return resourceManager;
	}

	public static CultureInfo? GetCulture()
	{
		return resourceCulture;
	}

	public static void SetCulture(CultureInfo culture)
	{
		resourceCulture = culture;
	}

	public static string GetFirstText()
	{
		return GetResourceManager().GetString("FirstText", resourceCulture);
	}

	public static string GetSecondText()
	{
		return GetResourceManager().GetString("SecondText", resourceCulture);
	}

	public static string GetThirdText()
	{
		return GetResourceManager().GetString("ThirdText", resourceCulture);
	}

	public static string DefaultText => GetResourceManager().GetString("DefaultText", resourceCulture);
}
