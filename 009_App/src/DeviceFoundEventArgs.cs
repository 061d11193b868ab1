/// <summary>
/// EventArgs carrying a paired host the radio listed: its name and its address
/// </summary>
public sealed class DeviceFoundEventArgs : EventArgs
{
    public DeviceFoundEventArgs(string name, MacAddressEventArgs2 address)
    {
        Name = name;
        Address = address;
    }

    public string Name { get; }

    public MacAddressEventArgs2 Address { get; }
}
