/*
 * Message dialog view that does its setup on load only when a GenericDialogViewModel is the data
 * context: it hides the icon when the view model has no image, focuses OK and routes Enter and
 * Escape to OK's command. On unload it reactivates the hosting window, then detaches the key
 * handler and the command.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Automation;
using System.Windows.Controls;
using CommonLib.ViewModels;

namespace CommonLib.Views;

public partial class GenericDialog
{
    private GenericDialogViewModel? ViewModel => DataContext as GenericDialogViewModel;
    
    public GenericDialog()
    {
        InitializeComponent();
        
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (ViewModel == null)
            return;

        PreviewKeyDown += OnKeyDown;

        if (ViewModel.MessageImage == null)
        {
            ImgMessageIcon.Visibility = Visibility.Collapsed;
        }
            
        OKButton.Focus();
        // The leading ampersand makes the label's first letter an access key, and the accelerator
        // property reports that same letter to UI Automation.
        OKButton.Content = "&" + CommonLib.Resources.strings.OkLabel;
        AutomationProperties.SetAcceleratorKey(OKButton, CommonLib.Resources.strings.OkLabel.Substring(0, 1));
    }
    
    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        var window = Window.GetWindow(this);
        
        if(window == null)
            return;
        
        window.Activate();
        
        PreviewKeyDown -= OnKeyDown;
        OKButton.Command = null;
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        switch (e.Key)
        {
            // Enter and Escape both run OK's command, so the dialog has a single way out.
            case Key.Enter:
            case Key.Escape:
                OKButton.Command.Execute(null);
                e.Handled = true;
                break;
        }
    }
}
