/*
 * Braille entry view, loaded from its XAML URI, that focuses the braille text box on load and
 * selects any existing content so that new input replaces it.
 */
using CommonLib.Extensions;
using CommonLib.ViewModels;

using System.Windows;
using System.Windows.Controls;

namespace CommonLib.Views;

public partial class NativeBrailleDialog
{
    private NativeBrailleDialogViewModel? ViewModel => DataContext as NativeBrailleDialogViewModel;
    public NativeBrailleDialog()
    {
        this.LoadViewFromUri("/CommonLib;component/Views/NativeBrailleDialog.xaml");
        
        Loaded += OnLoaded;
    }
    /// <summary>
    /// Virtual, so derived dialogs can change what happens on load.
    /// </summary>
    protected virtual void OnLoaded(object sender, RoutedEventArgs e)
    {
       if (ViewModel != null && !string.IsNullOrEmpty(ViewModel.NativeBrailleContent))
           NativeBrlTextBox.SelectAll();
        NativeBrlTextBox.Focus();
    }
}
