/*
 * Text block that supplies a NotifyingTextBlockAutomationPeer, through which callers can have
 * changed text announced.
 */
using CommonLib.AutomationPeers;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace CommonLib.Controls;

public class NotifyingTextBlock : TextBlock
{
    public NotifyingTextBlock()
      : base()
    {
    }

    protected override AutomationPeer OnCreateAutomationPeer()
    {
        return new NotifyingTextBlockAutomationPeer(this);
    }
}
