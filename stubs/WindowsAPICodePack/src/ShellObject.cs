// Stand-in for Microsoft.WindowsAPICodePack.Shell.ShellObject (Windows API Code Pack): an item of the Windows shell
// namespace. Here it is a file, a folder or a known folder of the file system; what only the shell has answers empty.
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace Microsoft.WindowsAPICodePack.Shell;

public class ShellObject : IDisposable
{
    public const string MyComputerFolder = "shell:MyComputerFolder";

    /// <summary>Folders only the Windows shell holds (the recycle bin), by parsing name; they answer as empty folders.</summary>
    private static readonly string[] ShellOnlyFolders = ["shell:RecycleBinFolder", "::{645FF040-5081-101B-9F08-00AA002F954E}"];

    protected ShellObject(string name, string parsingName)
    {
        Name = name;
        ParsingName = parsingName;
        Properties = new ShellProperties(this);
    }

    public string Name { get; }

    public string ParsingName { get; }

    public bool IsLink => string.Equals(Path.GetExtension(ParsingName), ".lnk", StringComparison.OrdinalIgnoreCase);

    public ShellProperties Properties { get; }

    /// <summary>
    /// A path gives its file or folder, "shell:MyComputerFolder" the drives, "shell:&lt;SpecialFolder&gt;" that
    /// folder's path; shell-only folders are empty. Anything else is not found.
    /// </summary>
    public static ShellObject FromParsingName(string parsingName)
    {
        if (File.Exists(parsingName))
        {
            return new ShellObject(Path.GetFileNameWithoutExtension(parsingName), Path.GetFullPath(parsingName));
        }

        if (Directory.Exists(parsingName))
        {
            var fullPath = Path.GetFullPath(parsingName);
            return new ShellFolder(Path.GetFileName(Path.TrimEndingDirectorySeparator(fullPath)) is { Length: > 0 } name ? name : fullPath,
                fullPath, () => new DirectoryInfo(fullPath).EnumerateFileSystemInfos().Select(info => FromParsingName(info.FullName)));
        }

        if (string.Equals(parsingName, MyComputerFolder, StringComparison.OrdinalIgnoreCase))
        {
            return new ShellFolder("This PC", parsingName, () => DriveInfo.GetDrives().Where(d => d.IsReady).Select(DriveObject));
        }

        if (ShellOnlyFolders.Contains(parsingName, StringComparer.OrdinalIgnoreCase))
        {
            return new ShellFolder("Recycle Bin", parsingName, Enumerable.Empty<ShellObject>);
        }

        if (parsingName.StartsWith("shell:", StringComparison.OrdinalIgnoreCase)
            && Enum.TryParse(parsingName[6..], true, out Environment.SpecialFolder folder)
            && Environment.GetFolderPath(folder) is { Length: > 0 } folderPath)
        {
            return FromParsingName(folderPath);
        }

        throw new ArgumentException("No shell item has this parsing name: " + parsingName, nameof(parsingName));
    }

    /// <summary>A drive reads as "Label (C:)" with its root as parsing name.</summary>
    private static ShellObject DriveObject(DriveInfo drive)
    {
        var label = string.IsNullOrEmpty(drive.VolumeLabel) || drive.VolumeLabel == drive.Name ? drive.DriveType + " Disk" : drive.VolumeLabel;
        return new ShellFolder($"{label} ({Path.TrimEndingDirectorySeparator(drive.Name)})", drive.RootDirectory.FullName,
            () => drive.RootDirectory.EnumerateFileSystemInfos().Select(info => FromParsingName(info.FullName)));
    }

    public override string ToString() => Name;

    public void Dispose() => GC.SuppressFinalize(this);
}
