using System.Globalization;
using System.Resources;

namespace TelteVex.AppModules.Common.Settings.Resources;

internal static class Localization
{
    /// <summary>
    /// The status bar's battery and network texts, read from Local.resx.
    /// </summary>
    internal static class Local
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ??= new ResourceManager("TelteVex.AppModules.Common.Settings.Resources.Localization.Local", typeof(Local).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string BattStatus10 => ResourceManager.GetString(nameof(BattStatus10), Culture);

        internal static string BattStatus20 => ResourceManager.GetString(nameof(BattStatus20), Culture);

        internal static string BattStatus30 => ResourceManager.GetString(nameof(BattStatus30), Culture);

        internal static string BattStatus40 => ResourceManager.GetString(nameof(BattStatus40), Culture);

        internal static string BattStatus50 => ResourceManager.GetString(nameof(BattStatus50), Culture);

        internal static string BattStatus60 => ResourceManager.GetString(nameof(BattStatus60), Culture);

        internal static string BattStatus70 => ResourceManager.GetString(nameof(BattStatus70), Culture);

        internal static string BattStatus80 => ResourceManager.GetString(nameof(BattStatus80), Culture);

        internal static string BattStatus90 => ResourceManager.GetString(nameof(BattStatus90), Culture);

        internal static string BattStatus100 => ResourceManager.GetString(nameof(BattStatus100), Culture);

        internal static string BattTimeStatus10 => ResourceManager.GetString(nameof(BattTimeStatus10), Culture);

        internal static string BattTimeStatus20 => ResourceManager.GetString(nameof(BattTimeStatus20), Culture);

        internal static string BattTimeStatus30 => ResourceManager.GetString(nameof(BattTimeStatus30), Culture);

        internal static string BattTimeStatus40 => ResourceManager.GetString(nameof(BattTimeStatus40), Culture);

        internal static string BattTimeStatus50 => ResourceManager.GetString(nameof(BattTimeStatus50), Culture);

        internal static string BattTimeStatus60 => ResourceManager.GetString(nameof(BattTimeStatus60), Culture);

        internal static string BattTimeStatus70 => ResourceManager.GetString(nameof(BattTimeStatus70), Culture);

        internal static string BattTimeStatus80 => ResourceManager.GetString(nameof(BattTimeStatus80), Culture);

        internal static string BattTimeStatus90 => ResourceManager.GetString(nameof(BattTimeStatus90), Culture);

        internal static string BattTimeStatus100 => ResourceManager.GetString(nameof(BattTimeStatus100), Culture);

        internal static string BattStatusCharging => ResourceManager.GetString(nameof(BattStatusCharging), Culture);

        internal static string BattStatusDischarging => ResourceManager.GetString(nameof(BattStatusDischarging), Culture);

        internal static string BattStatusNotAvailable => ResourceManager.GetString(nameof(BattStatusNotAvailable), Culture);

        internal static string NetStatusWifiEnabled => ResourceManager.GetString(nameof(NetStatusWifiEnabled), Culture);

        internal static string NetStatusEthernetEnabled => ResourceManager.GetString(nameof(NetStatusEthernetEnabled), Culture);

        internal static string NetStatusDisconnected => ResourceManager.GetString(nameof(NetStatusDisconnected), Culture);
    }
}
