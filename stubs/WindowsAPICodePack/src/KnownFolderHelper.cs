// Stand-in for Microsoft.WindowsAPICodePack.Shell.KnownFolderHelper (Windows API Code Pack): finds a known folder by
// its parsing name.
namespace Microsoft.WindowsAPICodePack.Shell;

public static class KnownFolderHelper
{
    /// <summary>A name that gives a file rather than a folder is not a known folder.</summary>
    public static IKnownFolder FromParsingName(string parsingName)
        => ShellObject.FromParsingName(parsingName) as IKnownFolder
           ?? throw new ArgumentException("Not a folder: " + parsingName, nameof(parsingName));
}
