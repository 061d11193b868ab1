/*
 * Immutable pair of a menu list index and whether to move focus there.
 */
namespace CommonLib.Models;

public struct MenuListFocus(int index, bool setFocus)
{
    public readonly int Index { get; } = index;
    public readonly bool SetFocus { get; } = setFocus;
}
