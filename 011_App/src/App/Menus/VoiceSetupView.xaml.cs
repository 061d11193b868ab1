using System.Windows.Controls;

namespace App.Menus;
/// <summary>
/// Logique d'interaction pour VoiceSetupView.xaml
/// </summary>
public sealed partial class VoiceSetupView : UserControl
{
    /// <summary>
    /// Only loads the XAML. This view has no interaction logic.
    /// </summary>
    public VoiceSetupView()
    {
        this.InitializeComponent();
    }
}
