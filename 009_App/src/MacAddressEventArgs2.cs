/// <summary>
/// EventArgs carrying a device mac address and type
/// </summary>
public sealed class MacAddressEventArgs2 : EventArgs
{
    private readonly byte[] _mac;
    private readonly string _macString;
    private readonly uint _deviceType;

    /// <summary>
    /// Creates a new instance for the specified mac address and type
    /// </summary>
    /// <param name="mac">Device mac address</param>
    /// <param name="macString">Device mac address (string)</param>
    /// <param name="deviceType">Device type</param>
    public MacAddressEventArgs2(byte[] mac, string macString, uint deviceType = 0)
    {
        // The array is kept by reference, so later changes by the caller show through. deviceType
        // is 0 when omitted.
        _mac = mac;
        _macString = macString;
        _deviceType = deviceType;
    }

    /// <summary>Device mac address (string)</summary>
    public string MacAddressString => _macString;

    /// <summary>Device mac address</summary>
    public byte[] GetAddressBytes() => _mac;
}
