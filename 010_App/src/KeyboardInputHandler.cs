/*
 * Navigation key handling for a book reader, all inherited from NavigationKeyHandler.
 */
using App.Bookshelf;

internal sealed class KeyboardInputHandler : NavigationKeyHandler
{
    public KeyboardInputHandler(BookReaderViewModel readerViewModel) : base(readerViewModel)
    {
    }
}
