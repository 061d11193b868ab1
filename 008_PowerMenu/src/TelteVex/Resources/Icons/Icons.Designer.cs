using System.Globalization;
using System.Resources;

namespace TelteVex.Resources.Icons;

/// <summary>
/// The home menu's icon names, read from Icons.resx.
/// </summary>
internal static class Icons
{
    private static ResourceManager resourceManager;

    internal static ResourceManager ResourceManager =>
        resourceManager ??= new ResourceManager("TelteVex.Resources.Icons.Icons", typeof(Icons).Assembly);

    internal static CultureInfo Culture { get; set; }

    internal static string ShutdownIcon => ResourceManager.GetString(nameof(ShutdownIcon), Culture);

    internal static string SettingIcon => ResourceManager.GetString(nameof(SettingIcon), Culture);
}
