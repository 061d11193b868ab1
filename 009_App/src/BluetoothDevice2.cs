/// <summary>
/// One Bluetooth device record: name, MAC and Bluetooth address as bytes, MAC also as a string,
/// paired and authenticated as getter and setter method pairs, active and connected flags, last
/// connection time, and Update overloads for bool, bytes and nullable uint.
/// </summary>
public interface BluetoothDevice2
{
    void Update(bool value);
    void SetEnabled(bool value);
    bool IsPaired();
    void IsPaired(bool value);
    bool IsAuthenticated();
    void IsAuthenticated(bool value);
    bool IsActive { get; set; }
    bool IsConnected { get; set; }
    bool IsValid();
    void Update(byte[] data);
    string MacAddressString { get; }
    string Name { get; set; }
    void Update(uint? value);
    byte[] MacAddressBytes { get; set; }
    byte[] BluetoothAddressAsBytes { get; set; }
    DateTime LastConnectionInSeconds { get; set; }
    void SetLastConnection(DateTime value);
    void SetLastConnectionInSeconds();
}
