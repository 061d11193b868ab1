/*
 * Automation peer that reports an empty accessible name for its text block, whatever text it
 * shows.
 */
using System.Windows.Automation.Peers;

namespace CommonLib.AutomationPeers;

public class AutomationInvisibleTextBlockAutomationPeer : TextBlockAutomationPeer
{
    public AutomationInvisibleTextBlockAutomationPeer(CommonLib.Controls.AutomationInvisibleTextBlock owner) : base(owner)
    {
    }
    
    protected override string GetNameCore()
    {
        return string.Empty;
    }

}
