/*
 * Maps the Windows power-supply status onto the app's two-state BatteryState. Both adequate and
 * inadequate supply count as charging, and every other value counts as discharging.
 */
using static TelteVex.AppModules.Common.Settings.Resources.Localization;

internal static class PowerStatusExtensions
{
    public static BatteryState ToBatteryStatus(this Windows.System.Power.PowerSupplyStatus powerSupplyStatus)
    {
        BatteryState batteryStatus;
        switch (powerSupplyStatus)
        {
            case Windows.System.Power.PowerSupplyStatus.Adequate:
                batteryStatus = BatteryState.Charging;
                break;
            case Windows.System.Power.PowerSupplyStatus.Inadequate:
                batteryStatus = BatteryState.Charging;
                break;
            case Windows.System.Power.PowerSupplyStatus.NotPresent:
                batteryStatus = BatteryState.Discharging;
                break;
            // Covers any remaining value, including ones not named above.
            default:
                batteryStatus = BatteryState.Discharging;
                break;
        }

        return batteryStatus;
    }
}
