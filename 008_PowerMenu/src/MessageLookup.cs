/*
 * Turns numeric battery levels and connection states into localized display texts. The two level
 * tables map each reading to the text of the smallest key at or above it, and the connection map
 * looks up texts by state.
 */
using System.Collections.Generic;
using System.Linq;
using static TelteVex.AppModules.Common.Settings.Resources.Localization;

internal static class MessageLookup
{
    /// <summary>
    /// Keys run from 10 to 100 in steps of 10 and are listed in ascending order, which the
    /// first-match banding below depends on.
    /// </summary>
    private static readonly Dictionary<int, string> StatusLookup = new Dictionary<int, string>()
    {
        { 10, Local.BattStatus10 },
        { 20, Local.BattStatus20 },
        { 30, Local.BattStatus30 },
        { 40, Local.BattStatus40 },
        { 50, Local.BattStatus50 },
        { 60, Local.BattStatus60 },
        { 70, Local.BattStatus70 },
        { 80, Local.BattStatus80 },
        { 90, Local.BattStatus90 },
        { 100, Local.BattStatus100 },
    };

    private static readonly Dictionary<int, string> TimeStatusLookup = new Dictionary<int, string>()
    {
        { 10, Local.BattTimeStatus10 },
        { 20, Local.BattTimeStatus20 },
        { 30, Local.BattTimeStatus30 },
        { 40, Local.BattTimeStatus40 },
        { 50, Local.BattTimeStatus50 },
        { 60, Local.BattTimeStatus60 },
        { 70, Local.BattTimeStatus70 },
        { 80, Local.BattTimeStatus80 },
        { 90, Local.BattTimeStatus90 },
        { 100, Local.BattTimeStatus100 },
    };

    /// <summary>
    /// A single map holds both the battery and the network states of ConnectionInfo.
    /// </summary>
    private static readonly Dictionary<ConnectionInfo, string> BatteryStatusLookup = new()
    {
        { ConnectionInfo.Charging, Local.BattStatusCharging },
        { ConnectionInfo.Discharging, Local.BattStatusDischarging },
        { ConnectionInfo.NotAvailable, Local.BattStatusNotAvailable },
        { ConnectionInfo.WifiEnabled, Local.NetStatusWifiEnabled },
        { ConnectionInfo.EthernetEnabled, Local.NetStatusEthernetEnabled },
        { ConnectionInfo.Disconnected, Local.NetStatusDisconnected },
    };

    public static string GetBatteryIcon(int threshold)
    {
        // For example, 45 matches key 50 and gives BattStatus50, while 0 or less gives the text
        // for 10. Above 100 nothing matches, so the default pair's Value, null, is returned.
        return StatusLookup.FirstOrDefault(x => x.Key >= threshold).Value;
    }

    /// <summary>
    /// Same banding as GetBatteryIcon over the time texts.
    /// </summary>
    public static string GetChargingBatteryIcon(int threshold)
    {
        return TimeStatusLookup.FirstOrDefault(x => x.Key >= threshold).Value;
    }

    public static string GetConnectionIcon(ConnectionInfo status)
    {
        // The indexer throws KeyNotFoundException for any state not listed above.
        return BatteryStatusLookup[status];
    }
}
