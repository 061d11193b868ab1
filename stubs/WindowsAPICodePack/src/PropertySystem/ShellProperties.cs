// Stand-in for Microsoft.WindowsAPICodePack.Shell.PropertySystem.ShellProperties (Windows API Code Pack): the
// properties of a shell item, read here from the file system.
namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem;

public class ShellProperties
{
    private readonly ShellObject _owner;

    internal ShellProperties(ShellObject owner)
    {
        _owner = owner;
        System = new ShellSystemProperties(owner);
    }

    public ShellSystemProperties System { get; }

    /// <summary>
    /// Type, modified and created dates come from the file system; a property only the shell keeps (such as
    /// System.Recycle.DateDeleted) gives null.
    /// </summary>
    public IShellProperty GetProperty(string canonicalName)
    {
        var info = File.Exists(_owner.ParsingName) ? new FileInfo(_owner.ParsingName)
            : Directory.Exists(_owner.ParsingName) ? (FileSystemInfo)new DirectoryInfo(_owner.ParsingName) : null;

        return canonicalName switch
        {
            "System.ItemType" => System.ItemType,
            "System.DateModified" when info is not null => new ShellProperty<DateTime>(info.LastWriteTime),
            "System.DateCreated" when info is not null => new ShellProperty<DateTime>(info.CreationTime),
            _ => null,
        };
    }
}
