/*
 * Base control that loads its layout from XAML and routes MenuGrid double-click and key events to
 * virtual handlers that do nothing until a subclass overrides them. Once the grid loads, it
 * focuses and selects the first row.
 */
using CommonLib.Extensions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonLib.Views
{
    public partial class BaseMenuGridView : UserControl
    {
        public BaseMenuGridView()
        {
            this.LoadViewFromUri("/CommonLib;component/Views/BaseMenuGridView.xaml");

            MenuGrid.MouseDoubleClick += OnMouseDoubleClick;
            MenuGrid.KeyDown += OnKeyDown;
            MenuGrid.Loaded += OnListViewLoaded;
        }

        protected virtual void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        protected virtual void OnListViewLoaded(object sender, RoutedEventArgs e)
        {
            // ContainerFromIndex gives null when row 0 has no generated container, e.g. an empty
            // list, and then nothing is focused or selected.
            if (MenuGrid.ItemContainerGenerator.ContainerFromIndex(0) is ListBoxItem firstItem)
            {
                firstItem.Focus();
                MenuGrid.SelectedIndex = 0;
                MenuGrid.ScrollIntoView(MenuGrid.SelectedItem);
            }
        }
    }
}
