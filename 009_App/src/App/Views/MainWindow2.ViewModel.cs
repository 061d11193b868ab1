/*
 * Reacts to DataContext changes on the main window. The first change that brings a view model
 * attaches the Activated handler and sets up navigation and the title once. Every change that
 * brings a view model queues an activation notice to it.
 */
using System.Windows;
using System.Windows.Threading;
using Zaltaria.NLogger;

namespace App.Views;

public sealed partial class MainWindow2 : System.Windows.Window, System.Windows.Markup.IComponentConnector
{
    /// <summary>
    /// Null when DataContext is unset or is not a MainViewModel, because the as cast yields null.
    /// </summary>
    private MainViewModel GetViewModel() {
        return DataContext as MainViewModel;
    }

    #region DependecyPropertyChanged

    private void Window_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
        if (GetViewModel() == null) {
            return;
        }

        if (!isViewModelInitialized) {
            NLogger.Debug(StringTable.qw(-1893624790));
            isViewModelInitialized = true;
            this.Activated += Window_Activated;
            GetViewModel().InitializeNavigation();
            GetViewModel().LoadTitle();
        }

        // InvokeAsync does not wait, and Loaded priority lets pending layout and loading work run
        // before the view model hears of activation.
        CommonLib.Helpers.DispatcherHelper.Dispatcher.InvokeAsync(NotifyMainWindowActivated, DispatcherPriority.Loaded);
    }
    #endregion
}
