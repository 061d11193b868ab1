/*
 * Checkable menu entry for one graph option: its check state starts from the option's current
 * value, and toggles are written back through the settings manager.
 */
using System.Windows.Controls;
using CommonLib.Models;
using CommonLib.ViewModels;
using CommonLib.Utils;

namespace App.GraphSettings;

public sealed class PreferenceMenuItem : CheckableMenuItemViewModel
{
    private IMapInteractionManager settingsManager;

    public PreferenceMenuItem(IMapInteractionManager settingsManager,
        GraphOption option
    )
    {
        this.settingsManager = settingsManager;
        var descriptor = SettingDescriptorFactory.CreateDescriptor(option);
        Title = descriptor.GetName();
        IsItemChecked = (bool)this.settingsManager.GetOption(option);
        FontSize = 12.8;
        CheckboxCommand = new DelegateCommand(parameter =>
        {
            if (parameter is bool isChecked) this.settingsManager.TrySetValue(descriptor, isChecked, true);
        });
    }

    public override void TriggerItem()
    {
        // Passes the intended new state before flipping IsItemChecked, so the command and the
        // checkbox agree.
        CheckboxCommand?.Execute(!IsItemChecked);
        IsItemChecked = !IsItemChecked;
    }
}
