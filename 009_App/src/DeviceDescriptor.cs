/// <summary>
/// Kinds of device change: added, removed, connected, disconnected, paired, unpaired, all unpaired,
/// updated.
/// </summary>
public enum DeviceDescriptor
{
    Added,
    Removed,
    Connected,
    Disconnected,
    Paired,
    Unpaired,
    UnpairedAll,
    Updated,
}
