using System.Windows.Controls;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for SymbolLineView.xaml.
/// </summary>
public partial class SymbolLineView : UserControl
{
    /// <summary>
    /// Only loads its markup; no handlers are attached here.
    /// </summary>
    public SymbolLineView()
    {
        this.InitializeComponent();
    }
}
