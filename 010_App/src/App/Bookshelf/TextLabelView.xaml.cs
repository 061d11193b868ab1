/*
 * Code-behind for a plain user control that only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Bookshelf;

public sealed partial class
TextLabelView : UserControl
{
    public
TextLabelView()
    {
        InitializeComponent();
    }
}
