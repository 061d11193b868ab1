using System.Windows;

using CommonLib.Models;
using CommonLib.ViewModels;

namespace PowerMenu;

public sealed class StatusBarViewModel : AbstractBaseViewModel
{
    private readonly IWorkflowHost _batService;
    private string _batteryIcon;
    private string _internetIcon;

    public StatusBarViewModel(IWorkflowHost batService)
    {
        _batService = batService;
        // Both refresh methods also run once below, so the icons have values before the first
        // callback fires.
        _batService.AddPowerStatusChanged(UpdateBatteryIcon);
        _batService.AddNetworkChanged(UpdateInternetIcon);

        // Mise à jour immédiate au démarrage
        UpdateBatteryIcon();
        UpdateInternetIcon();
    }

    public string BatteryIcon
    {
        get => _batteryIcon;
        set
        {
            _batteryIcon = value;
            // Raises the notification on every set, even when the value is unchanged.
            OnPropertyChanged(nameof(BatteryIcon));
        }
    }

    public string InternetIcon
    {
        get => _internetIcon;
        set
        {
            _internetIcon = value;
            OnPropertyChanged(nameof(InternetIcon));
        }
    }

    public void UpdateBatteryIcon()
    {
        // On calcule l’icône correspondant au niveau de batterie actuel
        var info = _batService.GetStatusReport();
        int level = info.Percent;
        bool charging = info.Status == BatteryState.Charging;

        // While charging, the charging icon lookup is used for the same level; any other state
        // uses the plain one.
        BatteryIcon = charging
            ? MessageLookup.GetChargingBatteryIcon(level)
            : MessageLookup.GetBatteryIcon(level);
    }

    public void UpdateInternetIcon()
    {
        // On récupère le statut courant de la connexion Internet
        ConnectionInfo status = _batService.GetConnectionInfo();

        InternetIcon = MessageLookup.GetConnectionIcon(status);
    }
}
