using System.Windows.Input;
using CommonLib.Views;

namespace App.Views;

/// <summary>
/// The device menu's list: Enter triggers the selected item, as in the other programs' menu lists.
/// The base constructor has loaded the list's view from CommonLib.
/// </summary>
public sealed class DeviceMenuListView : BaseMenuListView
{
    private DeviceMenuViewModel ViewModel => DataContext as DeviceMenuViewModel;

    /// <summary>
    /// On key-down, so that the key's key-up goes to a message box the item shows, and Enter that
    /// closes it does not trigger the item again. Up and Down wrap as in the base.
    /// </summary>
    protected override void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            ViewModel?.TriggerSelectedItem();
        }

        base.OnKeyDown(sender, e);
    }
}
