using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace App.Menus;

public sealed partial class HintEditorView : UserControl
{
    public HintEditorView()
    {
        InitializeComponent();
        Unloaded += HintEditorView_Unloaded;            
    }

    private Updates_configuration_user_control_viewmodel? VM => DataContext as Updates_configuration_user_control_viewmodel;

    /// <summary>
    /// DataContext is read at unload time, so if it is already another type, the selection stays as
    /// it was.
    /// </summary>
    private void HintEditorView_Unloaded(object sender, RoutedEventArgs e)
    {
        VM?.ResetSelection();
    }
}
