using CommonLib.ViewModels;

namespace App.Views;

/// <summary>
/// Remote access: triggering it makes the device scan, so that a remote host can pair and
/// connect; the scan stops when the item goes. It works once enabled.
/// </summary>
public sealed class RemoteAccessMenuItemViewModel : AbstractBaseMenuItemViewModel, IDisposable
{
    private readonly ConnectionManager _connectionManager;
    private bool _isEnabled;

    public RemoteAccessMenuItemViewModel(ConnectionManager connectionManager)
    {
        _connectionManager = connectionManager;
        Title = "Remote access";
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => RaiseAndSetIfChanged(ref _isEnabled, value);
    }

    public override void TriggerItem()
    {
        if (IsEnabled)
        {
            _ = _connectionManager.StartScanAsync();
        }
    }

    public void Dispose()
    {
        _ = _connectionManager.StopScanAsync();
    }
}
