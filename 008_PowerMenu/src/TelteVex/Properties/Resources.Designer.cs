using System.Globalization;
using System.Resources;

namespace TelteVex.Properties;

internal static class Resources
{
    /// <summary>
    /// The power options' icon names, read from Localization.resx.
    /// </summary>
    internal static class Localization
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ??= new ResourceManager("TelteVex.Properties.Resources.Localization", typeof(Localization).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string accountIcon => ResourceManager.GetString(nameof(accountIcon), Culture);

        internal static string lockIcon => ResourceManager.GetString(nameof(lockIcon), Culture);

        internal static string signInIcon => ResourceManager.GetString(nameof(signInIcon), Culture);

        internal static string powerIcon => ResourceManager.GetString(nameof(powerIcon), Culture);

        internal static string restartIcon => ResourceManager.GetString(nameof(restartIcon), Culture);
    }
}
