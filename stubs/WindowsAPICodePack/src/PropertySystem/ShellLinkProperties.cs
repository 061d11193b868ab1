// Stand-in for the System.Link property group of the Windows API Code Pack (Microsoft.WindowsAPICodePack.Shell.PropertySystem).
namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem;

public class ShellLinkProperties
{
    /// <summary>Only the Windows shell resolves a shortcut's target, so it is not known here (null).</summary>
    public ShellProperty<string> TargetParsingPath { get; } = new(null);
}
