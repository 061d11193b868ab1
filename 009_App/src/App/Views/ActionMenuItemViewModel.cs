using CommonLib.ViewModels;

namespace App.Views;

/// <summary>
/// The action on the listed devices: triggering it clears them from the list and the history. It
/// works once enabled.
/// </summary>
public sealed class ActionMenuItemViewModel : AbstractBaseMenuItemViewModel
{
    private readonly IConnectionManager _connectionManager;
    private bool _isEnabled;

    public ActionMenuItemViewModel(IConnectionManager connectionManager)
    {
        _connectionManager = connectionManager;
        Title = "Clear the devices";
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
            _connectionManager.ClearDevices();
        }
    }
}
