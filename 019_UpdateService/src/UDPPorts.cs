/// <summary>
/// The local UDP port the service's log viewer target sends to.
/// </summary>
internal static class UDPPorts
{
    public const string SERVICE = "42542";
}
