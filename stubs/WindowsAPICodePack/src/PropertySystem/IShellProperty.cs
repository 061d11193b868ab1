// Stand-in for Microsoft.WindowsAPICodePack.Shell.PropertySystem.IShellProperty (Windows API Code Pack): a property
// value of a shell item, untyped.
namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem;

public interface IShellProperty
{
    object ValueAsObject { get; }
}
