/*
 * Automation peer for the menu list view that adds nothing to the base list view peer's behaviour.
 */
using FileManagerLib.Views;
using System.Windows.Automation.Peers;

namespace FileManagerLib.AutomationPeers;
public class FileManagerMenuListViewAutomationPeer : ListViewAutomationPeer
{
    public FileManagerMenuListViewAutomationPeer(FileManagerMenuListView owner) : base(owner) { }
}
