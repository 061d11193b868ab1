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
        public Action Completed = delegate { };
        public Action Faulted = delegate { };

        public (string, string) GetCredentials() => ("12:00", "00");
        public ConnectionInfo GetConnectionInfo() => Connection;
        public BatteryStatus GetStatusReport() => Report;
        public void AddCompleted(Action handler) => Completed += handler;
        public void RemoveCompleted(Action handler) => Completed -= handler;
        public void AddFaulted(Action handler) => Faulted += handler;
        public void RemoveFaulted(Action handler) => Faulted -= handler;
    }

    [Fact]
    public void BatteryLevelPicksTheBandAboveItAndChargingPicksTheTimeText()
    {
        var monitor = new FakeMonitor();
        var statusBar = new StatusBarViewModel(monitor);
        Assert.Equal(Local.BattStatus40, statusBar.BatteryIcon);

        monitor.Report = new BatteryStatus(35, BatteryState.Charging);
        monitor.Completed();
        Assert.Equal(Local.BattTimeStatus40, statusBar.BatteryIcon);

        foreach (var unknownOrEmpty in new[] { -1, 0 })
        {
            monitor.Report = new BatteryStatus(unknownOrEmpty, BatteryState.Discharging);
            monitor.Completed();
            Assert.Equal(Local.BattStatus10, statusBar.BatteryIcon);
        }

        monitor.Report = new BatteryStatus(101, BatteryState.Discharging);
        monitor.Completed();
        Assert.Null(statusBar.BatteryIcon);
    }

    [Fact]
    public void EachNetworkStateGivesItsIconWhenTheNetworkChanges()
    {
        var monitor = new FakeMonitor();
        var statusBar = new StatusBarViewModel(monitor);
        Assert.Equal(Local.NetStatusWifiEnabled, statusBar.InternetIcon);

        monitor.Connection = ConnectionInfo.EthernetEnabled;
        monitor.Faulted();
        Assert.Equal(Local.NetStatusEthernetEnabled, statusBar.InternetIcon);

        monitor.Connection = ConnectionInfo.Disconnected;
        monitor.Faulted();
        Assert.Equal(Local.NetStatusDisconnected, statusBar.InternetIcon);
        Assert.NotEqual(Local.NetStatusWifiEnabled, Local.NetStatusDisconnected);
    }
}
