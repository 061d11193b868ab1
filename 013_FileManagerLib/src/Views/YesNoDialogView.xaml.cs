/*
 * Shows a yes/no prompt bound to a YesNoDialogViewModel, hiding the image when none is set and
 * labelling and focusing the buttons once loaded. On unload it reactivates the host window and
 * detaches the buttons' commands.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using CommonLib.Resources;
using FileManagerLib.ViewModels;

namespace FileManagerLib.Views;

public partial class YesNoDialogView : UserControl
{
    #region Constructor

    public YesNoDialogView()
    {
        InitializeComponent();
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    #endregion Constructor

    #region Properties

    private YesNoDialogViewModel? YesNoDialogViewModel => DataContext as YesNoDialogViewModel;

    #endregion Properties

    #region Event handling

    private void OnLoaded(object sender, EventArgs e)
    {
        // Guard clauses
        if (YesNoDialogViewModel is null)
        {
            return;
        }

        if (YesNoDialogViewModel.MessageImage is null)
        {
            DialogImage.Visibility = Visibility.Collapsed;
        }

        SetButtonsContent();
    }

    private void OnUnloaded(object sender, EventArgs e)
    {
        var window = Window.GetWindow(this);
        window?.Activate();

        YesButton.Command = null;
        NoButton.Command = null;
    }

    #endregion Event handling

    #region Methods

    private void SetButtonsContent()
    {
        // Guard clauses
        if (YesNoDialogViewModel is null)
        {
            return;
        }

        var focusedButton = YesButton;

        // The button matching the view model's preset result gets initial focus, with Yes as the
        // default.
        if (YesNoDialogViewModel.MessageBoxResult == MessageBoxResult.No)
        {
            focusedButton = NoButton;
        }

        focusedButton.Focus();
        // The leading underscore makes the first letter a WPF access key, and the same letter is
        // reported to automation as the accelerator key.
        YesButton.Content = $"_{strings.Yes}";
        NoButton.Content = $"_{strings.No}";
        AutomationProperties.SetAcceleratorKey(YesButton, strings.Yes.Substring(0, 1));
        AutomationProperties.SetAcceleratorKey(NoButton, strings.No.Substring(0, 1));
    }

    #endregion Methods
}
