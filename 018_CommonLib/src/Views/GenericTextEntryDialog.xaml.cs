/*
 * Text entry view that focuses the text box on load, preselecting any existing text so that typing
 * replaces it, and maps Escape to the view model's cancel command.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using CommonLib.Helpers;
using CommonLib.ViewModels;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for GenericTextEntryDialog.xaml
/// </summary>
public partial class GenericTextEntryDialog
{
    private GenericTextEntryItemViewModel? ViewModel => DataContext as GenericTextEntryItemViewModel;

    public GenericTextEntryDialog()
    {
        InitializeComponent();
        
        KeyDown += OnKeyDown;
        Loaded += OnLoaded;
        
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (ViewModel != null && !string.IsNullOrEmpty(ViewModel.TextContent))
            txtBoxMessage.SelectAll();
        
        txtBoxMessage.Focus();
    }
    
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        switch (e.Key)
        {
            case Key.Escape:
                // If the view model or its command is null, Escape does nothing here; the key is
                // not marked handled, so it keeps routing.
                ViewModel?.CancelButtonCommand?.Execute(null);
                break;
            
        }
    }
}
