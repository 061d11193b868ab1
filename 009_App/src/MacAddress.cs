/// <summary>
/// A record of the device history: a host's address and name, its place in the history (Index 0
/// is the most recent) and its last connection (none until it connects).
/// </summary>
public sealed class MacAddress
{
    public MacAddress(byte[] address, string name)
    {
        Address = address;
        Name = name;
    }

    public byte[] Address { get; }

    public string Name { get; set; }

    public int Index { get; set; }

    public DateTime LastConnection { get; set; }

    public string MacAddressString => string.Join(":", Address.Select(b => b.ToString("X2")));

    public byte[] GetAddressBytes() => Address;

    public DateTime GetLastConnection() => LastConnection;
}
