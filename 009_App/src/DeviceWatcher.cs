using HidSharp;
using STM32Communications.Hid.Interfaces;

/// <summary>
/// Watches the braille device on USB through the device link's factory: LoadDevices looks for it
/// and tells a change of its presence, and each change of the HID device list makes it look again,
/// until Stop.
/// </summary>
public sealed class DeviceWatcher : IDeviceWatcher
{
    private readonly IHidProtobufDeviceFactory _factory;
    private bool _isOnline;

    public DeviceWatcher(IHidProtobufDeviceFactory factory)
    {
        _factory = factory;
        DeviceList.Local.Changed += OnDeviceListChanged;
    }

    public event EventHandler<FlagEventArgs>? DeviceOnlineStateChanged;

    /// <summary>
    /// True while the device is plugged in.
    /// </summary>
    public bool LoadDevices()
    {
        bool isOnline = _factory.CreateProtobufDevice() != null;
        if (isOnline != _isOnline)
        {
            _isOnline = isOnline;
            DeviceOnlineStateChanged?.Invoke(this, new FlagEventArgs(isOnline));
        }

        return isOnline;
    }

    public void Stop()
    {
        DeviceList.Local.Changed -= OnDeviceListChanged;
    }

    public void Dispose()
    {
        Stop();
    }

    private void OnDeviceListChanged(object? sender, DeviceListChangedEventArgs e)
    {
        LoadDevices();
    }
}
