/*
 * Main window that wires its own Loaded, Closing and DataContextChanged handlers when built and
 * hides instead of closing. Each activation is passed to the view model through the dispatcher.
 * The isViewModelInitialized flag is shared with the DataContext handler in the other part of the
 * class.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Threading;
using Zaltaria.NLogger;

namespace App.Views;

public sealed partial class MainWindow2 : Window
{
    private bool isViewModelInitialized;

    public MainWindow2()
    {
        InitializeComponent();
        this.DataContextChanged += Window_DataContextChanged;
        this.Loaded += Window_Loaded;
        this.Closing += Window_Closing;
    }

    private async void Window_Activated(object? sender, EventArgs e)
    {
        NLogger.Info(StringTable.qw(-1893624389));
        CommonLib.Helpers.DispatcherHelper.Dispatcher.Invoke(HandleActivation, DispatcherPriority.Loaded);
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
    }

    private void Window_Closing(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        // Cancel the window closing event and hide instead
        e.Cancel = true;
        // The close is cancelled, so the window only hides and the process keeps running, where a
        // second launch can find it by process name.
        this.Hide();
    }

    private void NotifyMainWindowActivated()
    {
        GetViewModel().MainWindowActivated();
    }

    private void HandleActivation()
    {
        NLogger.Debug(StringTable.qw(-1893624611));
        // Null-conditional, so an activation that comes before a view model is set is only logged.
        GetViewModel()?.MainWindowActivated();
    }

    #region DependecyPropertyChanged

    protected override void OnClosed(EventArgs e)
    {
        // The handlers are detached only once the one-time view-model setup has run.
        if (isViewModelInitialized)
        {
            this.Activated -= Window_Activated;
            this.Loaded -= Window_Loaded;
            this.Closing -= Window_Closing;
            this.DataContextChanged -= Window_DataContextChanged;
        }

        base.OnClosed(e);
    }

    #endregion
}
