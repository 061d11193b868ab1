/// <summary>
/// EventArgs carrying the mac address of a disconnected host
/// </summary>
public sealed class MacAddressEventArgs3 : EventArgs
{
    private readonly byte[] _mac;

    public MacAddressEventArgs3(byte[] mac)
    {
        _mac = mac;
    }

    public byte[] GetAddressBytes() => _mac;
}
