/*
 * Code-behind for a voice list that forwards Enter and mouse double-click to TriggerSelectedItem
 * on an UpdatesAvailableViewModel data context. It calls OnUpdateDialogClosed when the control
 * unloads. The handlers are attached in the constructor, and with any other data context they do
 * nothing.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Menus;
/// <summary>
/// Logique d'interaction pour VoiceListView.xaml
/// </summary>
public sealed partial class VoiceListView : UserControl
{
    public VoiceListView()
    {
        this.InitializeComponent();
        KeyDown += OnKeyDown;
        MouseDoubleClick += OnMouseDoubleClick;
        Unloaded += OnUnloaded;
    }

    private UpdatesAvailableViewModel? ViewModel => DataContext as UpdatesAvailableViewModel;

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            ViewModel?.TriggerSelectedItem();
        }
    }

    private void OnUnloaded(object sender, System.Windows.RoutedEventArgs e)
    {
        // Unloading the list is reported to the view model as the update dialog closing.
        ViewModel?.OnUpdateDialogClosed();
    }

    private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        ViewModel?.TriggerSelectedItem();

    }
}
