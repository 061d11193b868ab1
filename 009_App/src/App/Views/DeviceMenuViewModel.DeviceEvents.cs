namespace App.Views;

public sealed partial class DeviceMenuViewModel
{
    /// <summary>
    /// A change of any device rebuilds the list, since the list is ordered by connection state.
    /// </summary>
    private void HandleDeviceEvent(DeviceEventArgs e)
    {
        RefreshOnUiThread();
    }
}
