using App.Views;

/// <summary>
/// A Bluetooth host of the device as the connection manager tracks it. BluetoothAddressAsBytes is
/// another name for MacAddressBytes.
/// </summary>
public sealed class BluetoothDevice3 : BluetoothDevice2, IBluetoothDevice
{
    private bool isPaired;
    private bool isAuthenticated;
    private bool isEnabled = true;

    public byte[] MacAddressBytes { get; set; } = new byte[6];

    public byte[] BluetoothAddressAsBytes
    {
        get => MacAddressBytes;
        set => MacAddressBytes = value;
    }

    public string MacAddressString => string.Join(":", MacAddressBytes.Select(b => b.ToString("X2")));

    public string Name { get; set; } = string.Empty;

    public bool IsActive { get; set; }

    public bool IsConnected { get; set; }

    public DateTime LastConnectionInSeconds { get; set; }

    public ConnectionState ConnectionState => !IsConnected ? ConnectionState.NotConnected : IsActive ? ConnectionState.ConnectedActive : ConnectionState.ConnectedPassive;

    public bool IsPaired() => isPaired;

    public void IsPaired(bool value) => isPaired = value;

    public bool IsAuthenticated() => isAuthenticated;

    public void IsAuthenticated(bool value) => isAuthenticated = value;

    public void SetEnabled(bool value) => isEnabled = value;

    public bool IsValid() => isEnabled && MacAddressBytes?.Length == 6;

    public void Update(bool value) => IsConnected = value;

    public void Update(byte[] data) => MacAddressBytes = data;

    /// <summary>
    /// A connection id means the host is connected, none that it is not.
    /// </summary>
    public void Update(uint? value) => IsConnected = value.HasValue;

    public void SetLastConnection(DateTime value) => LastConnectionInSeconds = value;

    public void SetLastConnectionInSeconds() => SetLastConnection(DateTime.Now);
}
