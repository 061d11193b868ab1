/*
 * Menu list view that keeps the base key handling and then turns Enter into TriggerSelectedItem on
 * a SignInMenuViewModel data context; with any other context Enter adds nothing.
 */
using System.Windows.Input;

namespace App.Menus;

public sealed class VoiceListKeyboardView : CommonLib.Views.BaseMenuListView
{
    public VoiceListKeyboardView() : base()
    {
    }
    private SignInMenuViewModel? GetViewModel()
    {
        return DataContext as SignInMenuViewModel;
    }

    protected override void OnKeyDown(object sender, KeyEventArgs e)
    {
        base.OnKeyDown(sender, e);
        if (e.Key == Key.Enter)
        {
            GetViewModel()?.TriggerSelectedItem();
        }
    }
}
