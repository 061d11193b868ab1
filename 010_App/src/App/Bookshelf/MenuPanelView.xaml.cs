using System.Windows.Controls;

namespace App.Bookshelf
{
    /// <summary>
    /// Interaction logic for MenuPanelView.xaml
    /// </summary>
    public sealed partial class MenuPanelView : UserControl
    {
        /// <summary>
        /// Holds no logic of its own; the XAML defines only an empty grid.
        /// </summary>
        public MenuPanelView()
        {
            InitializeComponent();
        }
    }
}
