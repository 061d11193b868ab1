using System.Windows.Controls;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for InformationalMenuItemView.xaml
/// </summary>
public partial class InformationalMenuItemView : UserControl
{
    /// <summary>
    /// Only loads its XAML and has no behaviour of its own.
    /// </summary>
    public InformationalMenuItemView()
    {
        InitializeComponent();
    }
}
