using CommonLib.Views;
using FileManagerLib.AutomationPeers;
using System.Windows.Automation.Peers;

namespace FileManagerLib.Views;

/// <summary>
/// The file manager's entry list: the common menu list, announced through its own automation peer.
/// </summary>
public class FileManagerMenuListView : BaseMenuListView
{
    protected override AutomationPeer OnCreateAutomationPeer() => new FileManagerMenuListViewAutomationPeer(this);
}
