using System.Windows;
using App.Menus;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;

public sealed class AddInMenuItemViewModel : CheckableMenuItemViewModel
{
    public readonly IDialogService DialogService;
    private readonly IConfigReader _vpn360Service;

    public AddInMenuItemViewModel(IDialogService dialogService, IConfigReader vpn360Service)
    {
        DialogService = dialogService;
        _vpn360Service = vpn360Service;
        Title = _vpn360Service.GetUrl();
        FontSize = 12.8;
        CheckboxCommand = new DelegateCommand(CheckBoxCommandHandler);
    }

    public bool IsAddInIsntalled => _vpn360Service.IsInstalled();

    public void RefreshChecked()
    {
        IsItemChecked = _vpn360Service.IsCached();
    }

    private void CheckBoxCommandHandler(object obj)
    {
        // When the setting is read-only, the change needs confirmation. Yes applies it and
        // reloads; No flips IsItemChecked back, undoing the toggle the caller already made.
        if (_vpn360Service.IsReadOnly())
            DialogService.ShowYesNoDialog(
                string.Format(ResourceStrings.GetDisableDialogText(), _vpn360Service.GetChannel()),
                ResourceStrings.GetText013(),
                () => ApplyChecked(true), () => IsItemChecked = !IsItemChecked,
                MessageBoxImage.Question, MessageBoxResult.Yes);
        else
            ApplyChecked(false);
    }

    public void ApplyChecked(bool reload)
    {
        // If the new state fails validation, the item is unchecked and the user is told, and no
        // reload happens.
        if (!_vpn360Service.Validate(IsItemChecked))
        {
            NLogger.Error("Error: Could not find " + _vpn360Service.GetPath(),
                null, "FetchingError", 55);
            IsItemChecked = false;
            DialogService.ShowGenericMessageBox(
                string.Format(ResourceStrings.GetText009(), _vpn360Service.GetUrl()));
        }
        else if (reload)
        {
            _vpn360Service.Reload();
        }
    }

    public override void TriggerItem()
    {
        if (!IsItemEnabled)
            return;
        // The state is flipped before the command runs because the handler reads IsItemChecked as
        // the new value.
        IsItemChecked = !IsItemChecked;
        CheckboxCommand?.Execute(null);
    }
}
