using System.Net.NetworkInformation;

/// <summary>
/// Whether the machine can reach a network, asked before a provider is called.
/// </summary>
internal static class PlaceholderViewModel
{
    public static bool IsInternetAvailable() => NetworkInterface.GetIsNetworkAvailable();

    public static bool ye() => IsInternetAvailable();
}
