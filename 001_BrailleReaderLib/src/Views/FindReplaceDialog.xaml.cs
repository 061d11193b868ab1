using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using BrailleReaderLib.ViewModels;
using UserControl = System.Windows.Controls.UserControl;

namespace BrailleReaderLib.Views
{
    /// <summary>
    /// Interaction logic for FindReplaceDialog.xaml
    /// </summary>
    public partial class FindReplaceDialog : UserControl
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="FindReplaceDialog" /> class.
        /// </summary>
        public FindReplaceDialog()
        {
            this.InitializeComponent();
            this.Loaded += this.Window_Loaded;
            this.Unloaded += this.Window_Unloaded;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the view model
        /// </summary>
        private FindReplaceDialogViewModel ViewModel => this.DataContext as FindReplaceDialogViewModel;

        #endregion

        #region Methods

        /// <summary>
        ///     Handles the Loaded event of the window control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Attach to the key down events so that we can process key strokes
            this.KeyDown += this.OnKeyDown;
            // PreviewKeyDown tunnels, so Ctrl+PageUp and Ctrl+PageDown reach this handler before
            // the focused text box uses PageUp or PageDown for caret movement.
            this.PreviewKeyDown += this.OnPreviewKeyDown;
            
            // A DataContext that is not a FindReplaceDialogViewModel yields a null ViewModel, and
            // focus then goes to the find field.
            if (this.ViewModel?.FocusReplaceField == true)
            {
                this.ReplaceTextBox.Focus();
                // The existing term is selected so that typing replaces it.
                this.ReplaceTextBox.SelectAll();
            }
            else
            {
                this.FindTextBox.Focus();
                this.FindTextBox.SelectAll();
            }
        }

        /// <summary>
        ///     Handles the Unloaded event of the window control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // These removals pair with Window_Loaded, which may run again after a reload.
            this.KeyDown -= this.OnKeyDown;
            this.PreviewKeyDown -= this.OnPreviewKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // KeyDown bubbles, so Escape arrives here only if no child marked it handled. Escape
            // is never marked handled here either, so it keeps bubbling.
            if (e.Key == Key.Escape)
            {
                this.ViewModel?.CancelCommand?.Execute(null);
            }
        }
        
        /// <summary>
        /// Custom tunneling key listener to track Find hotkey handling.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Modifiers are compared for exact equality, so extra keys such as Alt match
                // nothing. Ctrl alone searches. Ctrl+Shift replaces and then searches, but only
                // while the replace buttons are shown. The key is marked handled only when a
                // command was dispatched; otherwise it reaches the text box.
                case Key.PageUp:
                    if (Keyboard.Modifiers == (ModifierKeys.Control))
                    {
                        this.ViewModel?.FindPreviousCommand?.Execute(null);
                        e.Handled = true;
                    }
                    else if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift) &&
                             this.ViewModel?.ShowReplaceAndFindButtons == true)
                    {
                        this.ViewModel?.ReplaceAndFindPreviousCommand?.Execute(null);
                        e.Handled = true;
                    }
                    break;
                case Key.PageDown:
                    if (Keyboard.Modifiers == (ModifierKeys.Control))
                    {
                        this.ViewModel?.FindNextCommand?.Execute(null);
                        e.Handled = true;
                    }
                    else if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Shift) &&
                             this.ViewModel?.ShowReplaceAndFindButtons == true)
                    {
                        this.ViewModel?.ReplaceAndFindNextCommand?.Execute(null);
                        e.Handled = true;
                    }
                    break;
            }
        }
        #endregion

    }
}
