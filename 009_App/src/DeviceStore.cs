/// <summary>
/// Store of device MAC addresses that adds one, many or raw bytes, removes, marks devices active,
/// connected or recent, counts them and lists reconnect candidates.
/// </summary>
public interface DeviceStore
{
    bool Add(List<MacAddress> addresses);
    bool Add(MacAddress address);
    bool Add(byte[] address);
    bool Remove(byte[] address);
    List<MacAddress> GetAll();
    bool SetActive(byte[] address);
    bool SetConnected(byte[] address);
    void ProcessDevicesRecord(byte[] address);
    void MarkAsRecent(byte[] address);
    int GetDeviceCount();
    List<MacAddress> GetReconnectCandidates();
}
