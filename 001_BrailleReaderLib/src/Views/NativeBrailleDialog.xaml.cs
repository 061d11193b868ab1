using System.Windows;
using System.Windows.Controls;
using BrailleReaderLib.ViewModels;
using UserControl = System.Windows.Controls.UserControl;

namespace BrailleReaderLib.Views
{
    /// <summary>
    /// Interaction logic for NativeBrailleDialog.xaml
    /// </summary>
    public partial class NativeBrailleDialog : UserControl
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="NativeBrailleDialog" /> class.
        /// </summary>
        public NativeBrailleDialog()
        {
            this.InitializeComponent();
            // Loaded can fire more than once per instance, so Window_Loaded may run on every
            // reload.
            this.Loaded += this.Window_Loaded;
        }

        #region Methods

        /// <summary>
        ///     Handles the Loaded event of the window control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
        
        #endregion
    }
}
