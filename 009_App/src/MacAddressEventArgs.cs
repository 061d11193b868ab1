/// <summary>
/// EventArgs carrying a connected host: its mac address, its name and its connection id
/// </summary>
public sealed class MacAddressEventArgs : EventArgs
{
    private readonly byte[] _mac;

    public MacAddressEventArgs(byte[] mac, string name, uint id)
    {
        _mac = mac;
        Name = name;
        Id = id;
    }

    public string Name { get; }

    public uint Id { get; }

    public byte[] GetAddressBytes() => _mac;
}
