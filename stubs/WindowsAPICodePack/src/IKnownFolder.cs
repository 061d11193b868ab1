// Stand-in for Microsoft.WindowsAPICodePack.Shell.IKnownFolder (Windows API Code Pack): a known folder of the shell,
// enumerated as its items.
namespace Microsoft.WindowsAPICodePack.Shell;

public interface IKnownFolder : IEnumerable<ShellObject>
{
}
