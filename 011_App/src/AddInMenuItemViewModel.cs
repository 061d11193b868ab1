using System.Windows;
using App.Menus;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;

public sealed class AddInMenuItemViewModel : CheckableMenuItemViewModel
{
    public readonly IDialogService DialogService;
    private readonly IConfigReader _addIn;

    public AddInMenuItemViewModel(IDialogService dialogService, IConfigReader addIn)
    {
        DialogService = dialogService;
        _addIn = addIn;
        Title = _addIn.GetDisplayName();
        FontSize = 12.8;
        CheckboxCommand = new DelegateCommand(CheckBoxCommandHandler);
    }

    public bool IsAddInInstalled => _addIn.IsInstalled();

    public void RefreshChecked()
    {
        IsItemChecked = _addIn.IsEnabled();
    }

    private void CheckBoxCommandHandler(object obj)
    {
        // While the Office application runs, the change needs confirmation. Yes applies it and
        // kills the application; No flips IsItemChecked back, undoing the toggle the caller already made.
        if (_addIn.IsApplicationRunning())
            DialogService.ShowYesNoDialog(
                string.Format(ResourceStrings.GetDisableDialogText(), _addIn.GetOfficeApplication()),
                ResourceStrings.GetText013(),
                () => ApplyChecked(true), () => IsItemChecked = !IsItemChecked,
                MessageBoxImage.Question, MessageBoxResult.Yes);
        else
            ApplyChecked(false);
    }

    public void ApplyChecked(bool reload)
    {
        // If the new state cannot be written, the item is unchecked and the user is told, and the
        // application is not killed.
        if (!_addIn.SetEnabled(IsItemChecked))
        {
            NLogger.Error("Error: Could not find " + _addIn.GetPath(),
                null, "FetchingError", 55);
            IsItemChecked = false;
            DialogService.ShowGenericMessageBox(
                string.Format(ResourceStrings.GetText009(), _addIn.GetDisplayName()));
        }
        else if (reload)
        {
            _addIn.KillApplication();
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
