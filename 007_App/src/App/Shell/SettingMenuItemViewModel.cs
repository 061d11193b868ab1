/*
 * Menu item with a check mark bound to one setting; toggling it flips the mark and writes the new
 * state through the settings store. Only ConfirmDelete gets a title, initial state and command.
 */
namespace App.Shell;

#region

using CommonLib.Utils;
using CommonLib.ViewModels;
using KeyBRF.Models;

#endregion

public sealed class SettingMenuItemViewModel : CheckableMenuItemViewModel
{
    private readonly ISettingsStore settingsStore;
    public SettingMenuItemViewModel(SettingType type, ISettingsStore settingsStore)
    {
        this.settingsStore = settingsStore;
        ApplySettingType(type);

        CheckboxCommand = CreateCheckboxCommand(type);
    }

    public void ApplySettingType(SettingType type)
    {
        if (type == SettingType.ConfirmDelete)
        {
            Title = StringResources.ResourceString06();
            IsItemChecked = KeyBRF.Properties.Settings.GetInstance().ConfirmDelete;
        }
    }

    /// <summary>
    /// Other setting types get no command, so TriggerItem changes only the check mark for them.
    /// </summary>
    public DelegateCommand? CreateCheckboxCommand(SettingType type)
    {

        if (type == SettingType.ConfirmDelete)
        {
            return new DelegateCommand(AskBeforeDeleting);
        }
        return null;
    }

    public override void TriggerItem()
    {
        IsItemChecked = !IsItemChecked;
        // With a null command, only the check mark changes; otherwise the setting follows it.
        CheckboxCommand?.Execute(IsItemChecked);
    }

    /// <summary>
    /// Values that are not a bool are ignored, leaving the stored setting unchanged.
    /// </summary>
    private void AskBeforeDeleting(object checkedState)
    {
        if (checkedState is bool isChecked)
        {
            settingsStore.SetConfirmDelete(isChecked);
        }
    }

}
