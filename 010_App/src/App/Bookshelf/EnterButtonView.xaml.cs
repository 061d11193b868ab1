/*
 * Code-behind for a view that focuses its action button once loaded. While the view is loaded, it
 * forwards the Escape key to the ImportBookViewModel in its DataContext as a cancel request; with
 * any other DataContext, Escape does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Bookshelf;

public sealed partial class
EnterButtonView : UserControl
{
    private ImportBookViewModel? ViewModel => DataContext as ImportBookViewModel;

    public
EnterButtonView()
    {
        InitializeComponent();

        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    private void
    OnLoaded(object sender, RoutedEventArgs e)
    {
        ActionButton.Focus();
        // The key handler is attached on Loaded and removed on Unloaded, so a view that is
        // unloaded does not react to keys.
        KeyDown += OnKeyDown;
    }

    private void
    OnUnloaded(object sender, RoutedEventArgs e)
    {
        KeyDown -= OnKeyDown;
    }

    private void
    OnKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Escape)
        {
            ViewModel?.RequestCancel();
        }
    }
}
