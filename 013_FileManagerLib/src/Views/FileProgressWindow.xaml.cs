/*
 * Shows a progress dialog owned by the application's main window, which closes itself when that
 * window starts closing. Callers pass in a title and a CancellationTokenSource through SetWindow,
 * then report progress either as an absolute value or as an increment added to the bar's current
 * value. The Cancel button cancels whichever token source was last supplied.
 */
using CommonLib.Utils;
using FileManagerLib.Resources.Strings;
using System.ComponentModel;
using System.Windows;

namespace FileManagerLib.Views
{
    public partial class FileProgressWindow : Window
    {
        private CancellationTokenSource? _cts;

        public FileProgressWindow()
        {
            InitializeComponent();

            Window? mainWindow = Application.Current?.MainWindow;
            if (mainWindow != null)
            {
                mainWindow.Closing += OnMainWindowClosing;
                Owner = mainWindow;
            }

            // Until SetWindow supplies a token source, _cts is null and pressing Cancel does
            // nothing.
            CancelButton.Command = new DelegateCommand(() => _cts?.Cancel());

            CancelButton.Content = Strings.Cancel;

            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        public void ShowProgress(double progress)
        {
            // Math.Round uses banker's rounding, so 42.6 shows "43%" but 42.5 shows "42%", while
            // the bar keeps the unrounded value.
            ProgressText.Text = $"{Math.Round(progress)}%";
            ProgressBar.Value = progress;
        }

        /// <summary>
        /// Moves the bar on by the given number of points.
        /// </summary>
        public void UpdatePercentage(double percentage) => ShowProgress(ProgressBar.Value + percentage);

        public void SetWindow(string message, CancellationTokenSource cts)
        {
            Title = message;
            _cts = cts;
        }

        private void OnMainWindowClosing(object? sender, CancelEventArgs e)
        {
            // Ensure the dialog closes when the main window is closed
            Close();
        }
    }
}
