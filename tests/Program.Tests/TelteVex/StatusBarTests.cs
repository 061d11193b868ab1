using PowerMenu;
using static TelteVex.AppModules.Common.Settings.Resources.Localization;

namespace Program.Tests.TelteVex;

public class StatusBarTests
{
    /// <summary>
    /// Stands for the power and network monitor (WinRT battery) with a state the test sets.
    /// </summary>
    private sealed class FakeMonitor : IWorkflowHost
    {
        public BatteryStatus Report = new(35, BatteryState.Discharging);
        public ConnectionInfo Connection = ConnectionInfo.WifiEnabled;
        public Action PowerStatusChanged = delegate { };
        public Action NetworkChanged = delegate { };

        public (string, string) GetCurrentTimeTexts() => ("12:00", "00");
        public ConnectionInfo GetConnectionInfo() => Connection;
        public BatteryStatus GetStatusReport() => Report;
        public void AddPowerStatusChanged(Action handler) => PowerStatusChanged += handler;
        public void RemovePowerStatusChanged(Action handler) => PowerStatusChanged -= handler;
        public void AddNetworkChanged(Action handler) => NetworkChanged += handler;
        public void RemoveNetworkChanged(Action handler) => NetworkChanged -= handler;
    }

    [Fact]
    public void BatteryLevelPicksTheBandAboveItAndChargingPicksTheTimeText()
    {
        var monitor = new FakeMonitor();
        var statusBar = new StatusBarViewModel(monitor);
        Assert.Equal(Local.BattStatus40, statusBar.BatteryIcon);

        monitor.Report = new BatteryStatus(35, BatteryState.Charging);
        monitor.PowerStatusChanged();
        Assert.Equal(Local.BattTimeStatus40, statusBar.BatteryIcon);

        foreach (var unknownOrEmpty in new[] { -1, 0 })
        {
            monitor.Report = new BatteryStatus(unknownOrEmpty, BatteryState.Discharging);
            monitor.PowerStatusChanged();
            Assert.Equal(Local.BattStatus10, statusBar.BatteryIcon);
        }

        monitor.Report = new BatteryStatus(101, BatteryState.Discharging);
        monitor.PowerStatusChanged();
        Assert.Null(statusBar.BatteryIcon);
    }

    [Fact]
    public void EachNetworkStateGivesItsIconWhenTheNetworkChanges()
    {
        var monitor = new FakeMonitor();
        var statusBar = new StatusBarViewModel(monitor);
        Assert.Equal(Local.NetStatusWifiEnabled, statusBar.InternetIcon);

        monitor.Connection = ConnectionInfo.EthernetEnabled;
        monitor.NetworkChanged();
        Assert.Equal(Local.NetStatusEthernetEnabled, statusBar.InternetIcon);

        monitor.Connection = ConnectionInfo.Disconnected;
        monitor.NetworkChanged();
        Assert.Equal(Local.NetStatusDisconnected, statusBar.InternetIcon);
        Assert.NotEqual(Local.NetStatusWifiEnabled, Local.NetStatusDisconnected);
    }
}
