using CommonLib.Extensions;
using CommonLib.Resources;
using CommonLib.Utils;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for YesNoDialog.xaml
/// </summary>
public partial class YesNoDialog : Window
{
    /// <summary>
    /// Holds the answer read by ShowYesNoDialog after ShowDialog returns. It is set to the default
    /// in the constructor, so closing the window without pressing a button returns the default
    /// answer.
    /// </summary>
    private static MessageBoxResult _result = MessageBoxResult.Yes;

    /// <summary>
    /// YesNoDialog constructor.
    /// </summary>
    /// <param name="message">the message.</param>
    /// <param name="title">The message title.</param>
    /// <param name="image">The dialog image to show.</param>
    /// <param name="defaultResult">MessageBoxResult enum value.</param>
    public YesNoDialog(string message, string title, MessageBoxImage image = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.Yes)
    {
        this.InitializeComponent();
        Loaded += this.OnLoaded;
        Unloaded += this.OnUnloaded;
        Owner = Application.Current?.MainWindow;
        _result = defaultResult;
        Title = MessageText.Text = title;
        MessageTextControl.Text = message;
        // The title text is already the window Title, and this block gets a blank automation name
        // instead of its text.
        AutomationProperties.SetName(MessageText, " ");
        // MessageBoxImage.None is the enum default, so None hides the image and its column
        // collapses to zero width.
        if (image != default)
        {
            AppImage.Source = CommonLib.Utils.IconLocator.MessageBoxImageToIcon(image)?.ToImageSource();
        }
        else
        {
            AppImage.Visibility = Visibility.Collapsed;
        }
        this.DefaultButton(defaultResult);
    }

    /// <summary>
    /// Any value other than Yes, such as Cancel or None, focuses No.
    /// </summary>
    private void DefaultButton(MessageBoxResult result)
    {
        Button button = result == MessageBoxResult.Yes ? this.YesButton : this.NoButton;
        button.Focus();
        // The underscore makes the first letter an access key. Substring(0, 1) needs both strings
        // to be non-empty.
        this.YesButton.Content = "_" + strings.Yes;
        this.NoButton.Content = "_" + strings.No;
        AutomationProperties.SetAcceleratorKey(YesButton, strings.Yes.Substring(0, 1));
        AutomationProperties.SetAcceleratorKey(NoButton, strings.No.Substring(0, 1));
        YesButton.Command = new DelegateCommand(() => CloseDialog(MessageBoxResult.Yes));
        NoButton.Command = new DelegateCommand(() => CloseDialog(MessageBoxResult.No));
    }
    /// <summary>
    /// Shows the dialog.
    /// </summary>
    /// <param name="message">The message to display.</param>
    /// <param name="title">The dialog title.</param>
    /// <param name="image">The message icon to show.</param>
    /// <param name="defaultResult">The default dialog response.</param>
    /// <returns>The user response. You can typically evaluate this using equality checks against MessageBoxResult.Yes and MessageBoxResult.No.</returns>
    public static MessageBoxResult ShowYesNoDialog(string message, string title, MessageBoxImage image = default, MessageBoxResult defaultResult = MessageBoxResult.Yes)
    {
        YesNoDialog dialog = new (message, title, image, defaultResult);
        dialog.ShowDialog();
        return _result;
    }

    private void OnLoaded(object sender, EventArgs e)
    {
        this.MouseLeftButtonDown += this.WindowLeftMouseButtonDown;
    }

    private void OnUnloaded(object sender, EventArgs e)
    {
        this.MouseLeftButtonDown -= this.WindowLeftMouseButtonDown;
    }

    /// <summary>
    /// With WindowStyle None there is no title bar, so the whole window drags. DragMove throws
    /// unless the left button is down, which is why this checks it.
    /// </summary>
    private void WindowLeftMouseButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (e.LeftButton == MouseButtonState.Pressed)
        {
            this.DragMove();
        }
    }

    private void CloseDialog(MessageBoxResult result)
    {
        // The result must be stored before Close, because ShowYesNoDialog reads it once ShowDialog
        // returns.
        _result = result;
        this.YesButton.Command = null;
        this.NoButton.Command = null;
        this.Close();
    }
}
