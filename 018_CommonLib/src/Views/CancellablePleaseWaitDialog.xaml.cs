/*
 * Shows a wait message with an optional title, centred on the main window, whose Cancel button and
 * Escape key both cancel Cts; nothing here closes the window, so the code doing the work has to
 * watch Cts.
 */
using System.Windows;
using System.Windows.Input;
using CommonLib.Utils;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for CancellablePleaseWaitDialog.xaml
/// </summary>
public partial class CancellablePleaseWaitDialog
{
    public CancellationTokenSource Cts;

    public CancellablePleaseWaitDialog(string content, string? title = null)
    {
        InitializeComponent();
        Cts = new CancellationTokenSource();
        TblContent.Text = content;
        Title = title ?? Title;
        Owner = Application.Current?.MainWindow;
        WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
        
        BtnCancel.Command = new DelegateCommand(Cts.Cancel);
        
        KeyDown += OnKeyDown;
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        switch (e.Key)
        {
            case Key.Escape:
                // Escape cancels the same source as the button, and marking the key handled stops
                // it from reaching other handlers.
                Cts.Cancel();
                e.Handled = true;
                break;
        }
    }
}
