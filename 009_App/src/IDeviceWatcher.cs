/// <summary>
/// Watches whether the braille device is plugged in. LoadDevices tells whether it is now.
/// </summary>
public interface IDeviceWatcher : IDisposable
{
    event EventHandler<FlagEventArgs> DeviceOnlineStateChanged;
    bool LoadDevices();
    void Stop();
}
