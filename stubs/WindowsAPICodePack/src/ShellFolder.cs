// Stand-in for a folder of the Windows API Code Pack shell (Microsoft.WindowsAPICodePack.Shell): a shell item whose
// children are listed from the file system when enumerated.
using System.Collections;

namespace Microsoft.WindowsAPICodePack.Shell;

public class ShellFolder : ShellObject, IKnownFolder
{
    private readonly Func<IEnumerable<ShellObject>> _children;

    internal ShellFolder(string name, string parsingName, Func<IEnumerable<ShellObject>> children) : base(name, parsingName)
        => _children = children;

    public IEnumerator<ShellObject> GetEnumerator() => _children().GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
