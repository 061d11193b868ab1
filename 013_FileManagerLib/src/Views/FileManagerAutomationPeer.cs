using System.Windows.Automation.Peers;

namespace FileManagerLib.Views;

/// <summary>
/// Peer type for FileManagerView, with base user control behaviour unchanged.
/// </summary>
public class FileManagerAutomationPeer(FileManagerView owner) : UserControlAutomationPeer(owner)
{
}
