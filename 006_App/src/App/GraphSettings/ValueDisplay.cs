/*
 * Code-behind only loads the control's markup via InitializeComponent.
 */
using System.Windows.Controls;

namespace App.GraphSettings;

public sealed partial class ValueDisplay : UserControl
{
    public ValueDisplay()
    {
        InitializeComponent();
    }
}
