/*
 * A WPF user control for the splash screen logo; its image and layout come entirely from its
 * markup, and the code adds no behaviour.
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
    /// Splash screen logo.
    /// </summary>
    public sealed partial class SplashScreenLogo : System.Windows.Controls.UserControl {
        
        public SplashScreenLogo() {
            // Builds the logo's visual elements from markup, so it must run in the constructor
            // before the control is shown.
            InitializeComponent();
        }
    }
}
