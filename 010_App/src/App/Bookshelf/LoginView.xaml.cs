/*
 * Code-behind for the login form: it handles Enter and Escape, focus and caret placement, and a
 * show-password toggle, and passes the typed credentials to the LoginViewModel set as DataContext.
 * When the DataContext changes, it assigns its own handlers to that view model's authenticate and
 * show-password commands, because those handlers need controls only this view can reach. The
 * password lives in either a PasswordBox or a plain text box. Whichever is visible supplies the
 * login password, and toggling copies the text across.
 */
using CommonLib.Utils;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App.Bookshelf
{
    /// <summary>
    /// Interaction logic for LoginView.xaml
    /// </summary>
    public sealed partial class LoginView : UserControl
    {
        public LoginView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
            Loaded += OnLoaded;
            KeyDown += OnKeyDown;
            usernameBox.Loaded += OnUserNameLoaded;            
            visiblePasswordBox.GotKeyboardFocus += OnPasswordGotKeyboardFocus;
            passwordBox.GotKeyboardFocus += OnPasswordGotKeyboardFocus;
        }
        private void OnPasswordGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            PasswordBox passwordBox = sender as PasswordBox;
            if (passwordBox != null)
            {
                // PasswordBox has no public caret API, so its non-public Select method is found by
                // reflection. It is called with the start at the password length and a length of
                // zero, which puts the caret at the end. If the method is not found, nothing
                // happens.
                var methodInfo = passwordBox.GetType().GetMethod("Select", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                methodInfo?.Invoke(passwordBox, new object[] { this.passwordBox.Password.Length, 0 });
            }
            else
            {
                TextBox txtBox = sender as TextBox; 
                if (txtBox != null)
                {
                    // For the plain text box, the caret is moved to the end of its text.
                    txtBox.CaretIndex = txtBox.Text.Length;
                }
            }
        }
        private void OnUserNameLoaded(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).Focus();
        }
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Commands are assigned only when the new DataContext is a LoginViewModel; any other
            // value leaves them unassigned.
            if (ViewModel == null) return;
            ViewModel.ShowPasswordCommand = new DelegateCommand(OnShowPassword);
            ViewModel.ShowPasswordEnterCommand = new DelegateCommand(OnShowPasswordEnter);
            ViewModel.AuthenticateCommand = new DelegateCommand(OnAuthenticate);
        }
        private string GetPassword()
        {
            // The visible control holds the current text, since SetPasswordVisible copies between
            // the two boxes only at the moment of toggling.
            if (!visiblePasswordBox.IsVisible)
            {
                return passwordBox.Password;
            }
            return visiblePasswordBox.Text;

        }
        LoginViewModel ViewModel => DataContext as LoginViewModel;
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    ViewModel?.Authenticate(usernameBox.Text, GetPassword());
                    // Both keys are marked handled even when no LoginViewModel is present, so they
                    // stop routing here.
                    e.Handled = true;
                    break;
                case Key.Escape:
                    ViewModel?.GoBack();
                    e.Handled = true;
                    break;
            }
        }

        private void SetPasswordVisible(bool state)
        {
            if (state)
            {
                passwordBox.Visibility = Visibility.Hidden;
                // The text is copied across before the box is shown, so both boxes hold the same
                // password when the view switches.
                visiblePasswordBox.Text = passwordBox.Password;
                visiblePasswordBox.Visibility = Visibility.Visible;
            }
            else
            {

                passwordBox.Visibility = Visibility.Visible;
                passwordBox.Password = visiblePasswordBox.Text;
                visiblePasswordBox.Visibility = Visibility.Hidden;
            }
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // set focus on whole form when the loginView is rendered to prepare tabbing to it
            contentPanel.Focus();
        }

        private void OnShowPassword(object sender)
        {
            SetPasswordVisible(showPasswordCheckBox.IsChecked.GetValueOrDefault());
        }

        private void OnShowPasswordEnter(object sender)
        {
            // If IsChecked is null, negating it keeps it null, and GetValueOrDefault then treats
            // that as hidden.
            showPasswordCheckBox.IsChecked = !showPasswordCheckBox.IsChecked;
            SetPasswordVisible(showPasswordCheckBox.IsChecked.GetValueOrDefault());
        }

        private void OnAuthenticate(object sender)
        {
            ViewModel.Authenticate(usernameBox.Text, GetPassword());
        }

    }
}
