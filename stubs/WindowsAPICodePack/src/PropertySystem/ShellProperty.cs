// Stand-in for Microsoft.WindowsAPICodePack.Shell.PropertySystem.ShellProperty<T> (Windows API Code Pack): one typed
// property value of a shell item.
namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem;

public class ShellProperty<T>(T value) : IShellProperty
{
    public T Value { get; } = value;

    public object ValueAsObject => Value;
}
