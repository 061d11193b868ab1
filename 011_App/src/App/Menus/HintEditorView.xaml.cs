/*
 * Calls MarkReportDialogClosed on the bound RenameProfileViewModel each time this view is
 * unloaded.
 */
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

    /// <summary>
    /// Null for a missing or other-typed DataContext, which makes the unload handler do nothing.
    /// </summary>
    private RenameProfileViewModel? VM => DataContext as RenameProfileViewModel;

    private void HintEditorView_Unloaded(object sender, RoutedEventArgs e)
    {
        VM?.MarkReportDialogClosed();
    }
}
