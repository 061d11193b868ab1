using App.Views;

/// <summary>
/// A host as the device menu shows it.
/// </summary>
public interface IBluetoothDevice
{
    string Name { get; }
    ConnectionState ConnectionState { get; }
}
