/*
 * Symbol browser view that loads its XAML by URI and maps keys to view model actions. Enter
 * triggers the selected item and Escape exits the selector dialog. Other keys are ignored, and
 * nothing happens unless the DataContext is a SymbolBrowserViewModel.
 */
using System.Windows.Controls;

using CommonLib.Extensions;
using CommonLib.ViewModels;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for SymbolBrowserView.xaml.
/// </summary>
public partial class SymbolBrowserView : UserControl
{
    public SymbolBrowserView()
    {
        this.LoadViewFromUri("/CommonLib;component/Views/SymbolBrowserView.xaml");

        this.KeyDown += this.OnKeyDown;
    }

    protected virtual SymbolBrowserViewModel _dataContext => this.DataContext as SymbolBrowserViewModel;

    private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
        switch (e.Key)
        {
            case System.Windows.Input.Key.Enter:
                this._dataContext?.TriggerSelectedItem();
                break;

            case System.Windows.Input.Key.Escape:
                this._dataContext?.ExitSymbolSelectorDialog();
                break;
        }
    }
}
