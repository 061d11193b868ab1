internal sealed class KeyPressHandler: NavigationKeyHandler
{
    public KeyPressHandler(global::App.Bookshelf.BookReaderViewModel viewModel)
    : base(viewModel)
    {
    }

    /// <summary>
    /// Handlers are tried in a fixed order (navigation, shortcut, menu, default) and the first that
    /// returns true consumes the key; with no navigator, nothing runs and false is returned.
    /// </summary>
    public override async global::System.Threading.Tasks.Task<bool> HandleKeyDownAsync(global::System.Windows.Input.KeyEventArgs args)
    {
        if (navigator == null)
        {
            return false;
        }

        PrepareKey(args);
        if (await HandleNavigationKeyAsync(args))
        {
            return true;
        }

        if (HandleShortcutKey(args))
        {
            return true;
        }

        if (await HandleMenuKeyAsync(args))
        {
            return true;
        }

        return HandleDefaultKey(args);
    }
}
