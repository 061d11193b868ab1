using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;

namespace App.Views;

/// <summary>
/// A host in the device menu. Triggering it connects the host (which makes it the active one)
/// while the braille device is plugged in, and says so when it is not.
/// </summary>
public sealed class DeviceMenuItemViewModel : AbstractBaseMenuItemViewModel
{
    private readonly IBluetoothDevice _device;
    private readonly IConnectionManager _connectionManager;
    private readonly IDeviceWatcher _deviceWatcher;
    private readonly IDialogService _dialogService;

    public DeviceMenuItemViewModel(IBluetoothDevice device, IConnectionManager connectionManager, IDeviceWatcher deviceWatcher, IDialogService dialogService)
    {
        _device = device;
        _connectionManager = connectionManager;
        _deviceWatcher = deviceWatcher;
        _dialogService = dialogService;
        Title = device.Name;
    }

    public override async void TriggerItem()
    {
        if (!_deviceWatcher.LoadDevices())
        {
            _dialogService.ShowGenericMessageBox(ResourceStrings.GetLocalizedText10());
            return;
        }

        await _connectionManager.ConnectAsync(_device);
    }
}
