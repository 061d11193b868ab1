// Stand-in for the System property group of the Windows API Code Pack (Microsoft.WindowsAPICodePack.Shell.PropertySystem).
namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem;

public class ShellSystemProperties
{
    internal ShellSystemProperties(ShellObject owner)
    {
        // A file's type is its extension; anything else reads as a folder.
        ItemType = new ShellProperty<string>(File.Exists(owner.ParsingName) ? Path.GetExtension(owner.ParsingName) : "Folder");
        Link = new ShellLinkProperties();
    }

    public ShellProperty<string> ItemType { get; }

    public ShellLinkProperties Link { get; }
}
