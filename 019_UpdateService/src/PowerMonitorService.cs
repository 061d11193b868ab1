/*
 * Hosted service that subscribes to battery charge changes and forces an immediate shutdown when
 * the charge falls to 4 percent or less. ExecuteAsync only attaches the static handler and
 * completes at once. The handler then runs on each charge-change event, returns early when no
 * battery is present, and logs any exception instead of letting it escape.
 */
using Zaltaria.NLogger;
using Microsoft.Extensions.Hosting;
using System;
using System.Runtime.Versioning;
using System.Threading;
using System.Threading.Tasks;
using Windows.System.Power;

[SupportedOSPlatform("windows")]
public sealed class PowerMonitorService : BackgroundService
{
    public PowerMonitorService()
    {
    }

    protected override Task ExecuteAsync(CancellationToken stoppingToken)
    {
        NLogger.Info("Setupping power manager when in battery");
        PowerManager.RemainingChargePercentChanged += OnBatteryLevelChanged;
        return Task.CompletedTask;
    }

    private static void OnBatteryLevelChanged(object? sender, object e)
    {
        try
        {
            if (PowerManager.BatteryStatus == BatteryStatus.NotPresent)
            {
                NLogger.Debug($"Battery not present, unsetting eventhandler");
                return;
            }
            var currentBatteryPercent = PowerManager.RemainingChargePercent;
            NLogger.Debug($"Battery is at {currentBatteryPercent}%");
            // At 4% the shutdown starts, while at 5% only the debug line above is logged.
            if (currentBatteryPercent <= 4)
            {
                NLogger.Warn($"Battery low ({currentBatteryPercent}%), shutting down computer");
                // The /s switch shuts the machine down, and /t 0 gives no delay before it does.
                System.Diagnostics.Process.Start("shutdown.exe", "/s /t 0");
            }
        }
        catch (Exception ex)
        {
            NLogger.Error($"Failed in BackgroundWorkerService OnBatteryLevelChanged", ex);
        }
    }
}
