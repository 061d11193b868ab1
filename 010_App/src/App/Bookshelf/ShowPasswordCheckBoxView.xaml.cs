/*
 * Code-behind for the show-password checkbox view; it only loads the content defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace App.Bookshelf
{
    /// <summary>
    /// Interaction logic for ShowPasswordCheckBoxView.xaml
    /// </summary>
    public sealed partial class ShowPasswordCheckBoxView : UserControl
    {
        public ShowPasswordCheckBoxView()
        {
            InitializeComponent();
        }

    }
}
