/*
 * Code-behind for a user control that only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace App.Bookshelf;

public sealed partial class MagazineView : UserControl
{
  public MagazineView()
  {
    InitializeComponent();
  }
}
