/*
 * Progress view that announces progress message changes to assistive technology. Setting a
 * non-null DataContext subscribes it to the view model's PropertyChanged. On a ProgressMessage
 * change, if the message element's automation peer is a NotifyingTextBlockAutomationPeer, a
 * text-changed notification is queued through the shared dispatcher. While the cancel button has
 * focus, every property change is only logged and nothing is announced.
 */
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Threading;

using CommonLib.AutomationPeers;
using CommonLib.Helpers;
using CommonLib.ViewModels;

using Zaltaria.NLogger;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for ProgressDialog.xaml.
/// </summary>
public partial class ProgressDialog : UserControl
{
    public ProgressDialog()
    {
        this.InitializeComponent();

        this.DataContextChanged += this.ProgressDialog_DataContextChanged;
    }

    public new ProgressDialogViewModel DataContext
    {
        get => base.DataContext as ProgressDialogViewModel;
        set => base.DataContext = value;
    }

    private void ProgressDialog_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
    {
        if (this.DataContext == null)
            return;

        this.DataContext.PropertyChanged += this.ViewModel_PropertyChanged;
    }

    private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (this.cancelButton.IsFocused)
        {
            NLogger.Debug("Focus is lost since the button is focused", nameof(ProgressDialog.ViewModel_PropertyChanged), 41);
            return;
        }

        if (e.PropertyName != nameof(this.DataContext.ProgressMessage))
            return;

        var automationPeer = UIElementAutomationPeer.CreatePeerForElement(this.ProgressMessageVM);
        if (automationPeer is not NotifyingTextBlockAutomationPeer peer)
            return;

        // Background priority runs after data binding, so the text has been updated before the
        // peer reads it. The message is read when the call runs and becomes empty if the view
        // model is gone by then.
        DispatcherHelper.Dispatcher.BeginInvoke(() => peer.NotifyTextChanged(this.DataContext?.ProgressMessage ?? string.Empty), DispatcherPriority.Background);
    }
}
