using System.Windows;
using System.Windows.Interop;

namespace App.Views;

/// <summary>
/// Owns the main window. The first call gives the window its view model and its handle (for the
/// hot key) without showing it, so a start with /StartMinimized stays hidden; each later call
/// shows the window, restored and activated.
/// </summary>
public sealed class WindowHandleProvider : IDisposable
{
    private readonly MainWindow2 _window;
    private readonly MainViewModel _viewModel;

    public WindowHandleProvider(MainWindow2 window, MainViewModel viewModel)
    {
        _window = window;
        _viewModel = viewModel;
    }

    public IntPtr CreateHandleOrShowWindow()
    {
        WindowInteropHelper helper = new WindowInteropHelper(_window);
        if (helper.Handle == IntPtr.Zero)
        {
            _window.DataContext = _viewModel;
            return helper.EnsureHandle();
        }

        _window.Show();
        if (_window.WindowState == WindowState.Minimized)
        {
            _window.WindowState = WindowState.Normal;
        }

        _window.Activate();
        return helper.Handle;
    }

    /// <summary>
    /// The view model lets go of the connections when the program ends.
    /// </summary>
    public void Dispose()
    {
        _viewModel.Dispose();
    }
}
