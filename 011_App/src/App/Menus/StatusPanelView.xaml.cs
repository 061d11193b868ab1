using System.Windows.Controls;

namespace App.Menus
{
    /// <summary>
    /// Represents a panel showing a title, subtitle, name, status and details.
    /// </summary>
    public sealed partial class StatusPanelView : UserControl
    {
        /// <summary>
        /// The layout and the five named text lines are defined in the XAML.
        /// </summary>
        public StatusPanelView()
        {
            InitializeComponent();
        }
    }
}
