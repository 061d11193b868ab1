/*
 * Sends a key press to a fixed chain of handlers: navigation, shortcut, bookmark, menu, then
 * whatever is left. The first handler that returns true ends the chain, so earlier handlers take
 * precedence over later ones for a key both could handle.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using App.Bookshelf;

/// <summary>
/// Passes a key press to each kind of key handling in turn
/// </summary>
internal sealed partial class KeyHandler : NavigationKeyHandler
{
    public KeyHandler(BookReaderViewModel reader) : base(reader)
    {
    }

    public override async Task<bool> HandleKeyDownAsync(KeyEventArgs args)
    {
        // With no navigator, nothing is tried and the key is reported as unhandled.
        if (navigator is null)
        {
            return false;
        }
        // Modifier state is recorded before any handler runs, so every handler in the chain sees
        // it.
        TrackModifiers(args);
        if (await HandleNavigationKeyAsync(args))
        {
            return true;
        }
        if (HandleShortcutKey(args))
        {
            return true;
        }
        if (await HandleBookmarkKeyAsync(args))
        {
            return true;
        }
        if (await HandleMenuKeyAsync(args))
        {
            return true;
        }
        return HandleRemainingKey(args);
    }
}
