/*
 * Text block whose automation peer reports an empty name, so UI Automation clients get no name
 * from its text.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using CommonLib.AutomationPeers;

namespace CommonLib.Controls;

public class AutomationInvisibleTextBlock : TextBlock
{
    public AutomationInvisibleTextBlock()
        : base()
    {
    }

    protected override AutomationPeer OnCreateAutomationPeer()
    {
        var peer = new AutomationInvisibleTextBlockAutomationPeer(this);
        return peer;
    }
}
