/// <summary>
/// The battery states and network kinds the status bar shows.
/// </summary>
public enum ConnectionInfo
{
    Charging,
    Discharging,
    NotAvailable,
    WifiEnabled,
    EthernetEnabled,
    Disconnected,
}
