using System.Windows.Input;
using CommonLib.Views;
using FileManagerLib.ViewModels;

namespace FileManagerLib.Views;

/// <summary>
/// The settings dialog's list: Enter triggers the selected item, as in the other programs' menu lists.
/// The base constructor has loaded the list's view from CommonLib.
/// </summary>
public sealed class ApplicationSettingsMenuListView : BaseMenuListView
{
    private ApplicationSettingsViewModel? ViewModel => DataContext as ApplicationSettingsViewModel;

    protected override void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            ViewModel?.TriggerSelectedItem();
        }

        base.OnKeyDown(sender, e);
    }
}
