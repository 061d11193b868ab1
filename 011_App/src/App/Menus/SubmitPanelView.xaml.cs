using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Key = System.Windows.Input.Key;

namespace App.Menus;

public sealed partial class SubmitPanelView : UserControl
{
    public SubmitPanelView()
    {
        InitializeComponent();
        // Subscribing on every Loaded and unsubscribing on Unloaded keeps one KeyDown handler
        // across repeated loads.
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    /// <summary>
    /// Null when DataContext is another type, so Escape then does nothing.
    /// </summary>
    private VoicePreviewDialogViewModel? VM => DataContext as VoicePreviewDialogViewModel;

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Key gesture: Escape key closes the panel with its result
        KeyDown += OnUserControlKeyDown;
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        KeyDown -= OnUserControlKeyDown;
    }

    private void OnUserControlKeyDown(object sender, KeyEventArgs e)
    {
        // Escape key closes the panel with its result
        if (e.Key == Key.Escape)
        {
            VM?.CloseWithResult();
        }
    }
}
