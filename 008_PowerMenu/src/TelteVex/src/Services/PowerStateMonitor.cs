/*
 * Relays Windows power-supply, aggregate-battery and network-address change notifications as
 * parameterless events, and also offers on-demand reads of the clock, battery and connection
 * state. The constructor subscribes to all three system sources once. Because the events carry no
 * data, subscribers must call GetStatusReport or GetConnectionInfo to learn the new state, and
 * each of those calls queries the system afresh.
 */
#nullable enable

using Windows.Devices.Power;
using System.Net.NetworkInformation;
using System.Globalization;

namespace TelteVex.src.Services
{
    internal sealed class PowerStateMonitor : IWorkflowHost
    {


#nullable disable
        /// <summary>
        /// The aggregate battery stands for every installed battery; it is fetched once in the
        /// constructor and reused for each report.
        /// </summary>
        Battery _battery;
#nullable enable

        public event Action? PowerStatusChanged;
        public event Action? NetworkChanged;

        /// <summary>
        /// These wrappers subscribe or unsubscribe a handler exactly as += and -= on the events
        /// would.
        /// </summary>
        public void AddPowerStatusChanged(Action handler) => PowerStatusChanged += handler;

        public void RemovePowerStatusChanged(Action handler) => PowerStatusChanged -= handler;

        public void AddNetworkChanged(Action handler) => NetworkChanged += handler;

        public void RemoveNetworkChanged(Action handler) => NetworkChanged -= handler;

        public PowerStateMonitor()
        {
            _battery = Battery.AggregateBattery;
            Windows.System.Power.PowerManager.PowerSupplyStatusChanged += AC_Changed;
            _battery.ReportUpdated += Battery_ReportUpdated;
            NetworkChange.NetworkAddressChanged += Network_Changed;
        }

        public (string, string) GetCurrentTimeTexts()
        {
            var culture = CultureInfo.CurrentCulture;
            // The culture's short time pattern decides the clock style: a capital H means 24-hour,
            // so 14:05 shows as "14:05"; otherwise it shows as "02:05 PM".
            var is24 = culture.DateTimeFormat.ShortTimePattern.Contains('H');
            var time = DateTime.Now.ToString(is24 ? "HH:mm" : "hh:mm tt", culture);
            var seconds = DateTime.Now.ToString("ss", culture);
            return (time, seconds);
        }
        private int _batteryPercentage = -1;
        public BatteryStatus GetStatusReport()
        {
            var report = _battery.GetReport();
            // Multiplying before dividing keeps the fraction under integer division: 45000 of
            // 60000 mWh gives 4500000 / 60000 = 75, truncated rather than rounded; if either
            // capacity is missing, the result is -1.
            _batteryPercentage = report.RemainingCapacityInMilliwattHours.HasValue && report.FullChargeCapacityInMilliwattHours.HasValue
                ? (100 * report.RemainingCapacityInMilliwattHours.Value) / report.FullChargeCapacityInMilliwattHours.Value
                : -1;

            return new BatteryStatus(_batteryPercentage, Windows.System.Power.PowerManager.PowerSupplyStatus.ToBatteryStatus());
        }
        public ConnectionInfo GetConnectionInfo()
        {
            var interfaces = NetworkInterface.GetAllNetworkInterfaces();
            var wifiEnabled = interfaces.Where(x => x.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
            var enternetEnabled = interfaces.Where(x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet);
            // Wi-Fi is checked before Ethernet, so with both up the result is WifiEnabled;
            // interfaces of any other type never count as connected.
            if (wifiEnabled.Any(x => x.OperationalStatus == OperationalStatus.Up)) return ConnectionInfo.WifiEnabled;
            if (enternetEnabled.Any(x => x.OperationalStatus == OperationalStatus.Up)) return ConnectionInfo.EthernetEnabled;

            return ConnectionInfo.Disconnected;
        }

        /// <summary>
        /// A power-source or battery-report change raises PowerStatusChanged, and a network address
        /// change raises NetworkChanged.
        /// </summary>
        private void AC_Changed(object? sender, object e) => PowerStatusChanged?.Invoke();
        private void Battery_ReportUpdated(Battery sender, object args) => PowerStatusChanged?.Invoke();
        private void Network_Changed(object? sender, EventArgs e) => NetworkChanged?.Invoke();
    }
}
