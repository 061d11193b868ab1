/*
 * Menu item that supplies a VstoMenuItemAutomationPeer for UI automation. Its copy constructor
 * carries over an existing item's header, gesture text, command and check state, but no other
 * properties or child items.
 */
using System.Windows.Automation.Peers;
using System.Windows.Controls;

using CommonLib.AutomationPeers;

namespace CommonLib.Views;

public class VstoMenuItem : MenuItem
{
    public VstoMenuItem()
    {
    }

    public VstoMenuItem(MenuItem item)
    {
        this.Header = item.Header;
        this.InputGestureText = item.InputGestureText;
        this.Command = item.Command;
        this.IsCheckable = item.IsCheckable;
        this.IsChecked = item.IsChecked;
    }

    protected override AutomationPeer OnCreateAutomationPeer() => new VstoMenuItemAutomationPeer(this);
}
