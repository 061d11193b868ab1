/// <summary>
/// EventArgs carrying the name a host reported
/// </summary>
public sealed class DeviceNameEventArgs : EventArgs
{
    private readonly byte[] _mac;

    public DeviceNameEventArgs(byte[] mac, string name)
    {
        _mac = mac;
        Name = name;
    }

    public string Name { get; }

    public byte[] GetAddressBytes() => _mac;
}
