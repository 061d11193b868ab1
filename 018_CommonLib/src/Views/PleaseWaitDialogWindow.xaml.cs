/*
 * Shows a small wait window with a message, owned by the application's main window when one
 * exists. It is made a tool window at the native level and can be dragged with the left mouse
 * button. The constructor hooks three lifecycle events: SourceInitialized edits the extended style
 * once the window handle exists, and Loaded and Unloaded attach and detach the drag handler.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

using CommonLib.Utils;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for PleaseWaitDialogWindow.xaml
/// </summary>
public partial class PleaseWaitDialogWindow : Window
{
    /// <summary>
    /// These are the Win32 GWL_EXSTYLE index and the WS_EX_TOOLWINDOW flag, used together with
    /// GetWindowLong and SetWindowLong.
    /// </summary>
    private const int ExtendedStyleIndex = -20;
    private const int ToolWindowStyle = 0x80;

    public PleaseWaitDialogWindow(string content)
    {
        this.InitializeComponent();

        this.PleaseWaitContent.Text = content;
        this.Owner = Application.Current?.MainWindow;

        this.Loaded += this.PleaseWaitWindow_Loaded;
        this.Unloaded += this.PleaseWaitWindow_Unloaded;
        this.SourceInitialized += this.PleaseWaitWindow_SourceInitialized;
    }

    /// <summary>
    /// Updates the extended window style when the source is initialized,
    /// marking the dialog as a tool window.
    /// </summary>
    /// <param name="sender">Object that just loaded.</param>
    /// <param name="e">Event arguments.</param>
    private void PleaseWaitWindow_SourceInitialized(object sender, EventArgs e)
    {
        // The handle is only available from SourceInitialized on, so this cannot run in the
        // constructor. OR-ing the flag into the current value keeps the other extended style bits.
        var hwnd = new WindowInteropHelper(this).Handle;
        var value = WindowsApi.GetWindowLong(hwnd, ExtendedStyleIndex);
        _ = WindowsApi.SetWindowLong(hwnd, ExtendedStyleIndex, new IntPtr(value | ToolWindowStyle));
    }

    private void PleaseWaitWindow_Loaded(object sender, EventArgs e) =>
        this.MouseLeftButtonDown += this.PleaseWaitWindow_MouseLeftButtonDown;

    private void PleaseWaitWindow_Unloaded(object sender, EventArgs e) =>
        this.MouseLeftButtonDown -= this.PleaseWaitWindow_MouseLeftButtonDown;

    private void PleaseWaitWindow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // DragMove throws unless the left button is down, so it is only called in that state.
        if (e.LeftButton == MouseButtonState.Pressed)
            this.DragMove();
    }
}
