/*
 * A WPF user control that shows no data and holds no logic; everything it displays comes from its
 * markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
namespace App.Shell {
    /// <summary>
    /// Empty view.
    /// </summary>
    public sealed partial class EmptyView : System.Windows.Controls.UserControl {
        
        public EmptyView() {
            // Loads the markup that builds this control's content; without this call the control
            // stays empty.
            InitializeComponent();
        }
    }
}
