using System.Net.NetworkInformation;
using UpdateLib.Services.Interfaces;
using Windows.Networking.Connectivity;

namespace UpdateLib.Services
{
    /// <summary>
    /// The network state. A connection is restricted when Windows reports it metered; elsewhere
    /// every connection counts as unrestricted.
    /// </summary>
    internal sealed class NetworkingService : INetworkingService
    {
        public bool IsConnectedToInternet() => NetworkInterface.GetIsNetworkAvailable();

        public bool IsConnectionUnrestricted()
        {
            if (!IsConnectedToInternet())
            {
                return false;
            }
            if (!OperatingSystem.IsWindows())
            {
                return true;
            }
            var cost = NetworkInformation.GetInternetConnectionProfile()?.GetConnectionCost();
            return cost == null || cost.NetworkCostType is NetworkCostType.Unrestricted or NetworkCostType.Unknown;
        }
    }
}
