/*
 * Double-clicking anywhere on this view triggers the bound CommandMenuItem.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Menus;

public sealed partial class ItemDetailView : UserControl
{
    public ItemDetailView()
    {
        InitializeComponent();
        MouseDoubleClick += ItemDetailView_MouseDoubleClick;
    }

    /// <summary>
    /// Null unless DataContext is a CommandMenuItem, in which case double-clicks are ignored.
    /// </summary>
    private CommandMenuItem? VM => DataContext as CommandMenuItem;

    private void ItemDetailView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        VM?.TriggerItem();
    }
}
