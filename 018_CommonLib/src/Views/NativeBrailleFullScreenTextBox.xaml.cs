namespace CommonLib.Views;

/// <summary>
/// Interaction logic for NativeBrailleFullScreenTextBox.xaml
/// </summary>
public partial class NativeBrailleFullScreenTextBox
{
    /// <summary>
    /// Hosts a single NativeBrailleTextBox, which does all input checking.
    /// </summary>
    public NativeBrailleFullScreenTextBox()
    {
        InitializeComponent();
    }
}
