/// <summary>
/// EventArgs carrying the mac address of a host the radio removed or reported
/// </summary>
public sealed class DeviceAddressEventArgs : EventArgs
{
    private readonly byte[] _mac;

    public DeviceAddressEventArgs(byte[] mac)
    {
        _mac = mac;
    }

    public byte[] GetAddressBytes() => _mac;
}
