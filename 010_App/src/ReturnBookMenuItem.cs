public sealed partial class ReturnBookMenuItem: CommonLib.ViewModels.AbstractBaseMenuItemViewModel
{
    private readonly FileManagerLib.Services.Interface.IFileManagerDialogService dialogService;

    private readonly Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services.IDolphinBookshelfService bookshelfService;

    private readonly Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Book book;

    private readonly global::System.Action onBookReturned;

    public ReturnBookMenuItem(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Book book, FileManagerLib.Services.Interface.IFileManagerDialogService dialogService, Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services.IDolphinBookshelfService bookshelfService, global::System.Action onBookReturned)
    {
        this.dialogService = dialogService;
        this.bookshelfService = bookshelfService;
        this.onBookReturned = onBookReturned;
        this.book = book;
        // Set last so CreateTitle can read every field assigned above.
        base.Title = CreateTitle();
    }

    public override void TriggerItem()
    {
        ((CommonLib.Services.Interfaces.IDialogService)dialogService).ShowPleaseWaitDialog(global::App.Bookshelf.UiStrings.ReturningBook, ReturnBookAsync);
    }

    private async global::System.Threading.Tasks.Task ReturnBookAsync()
    {
        // With no book, this only logs; no message is shown and onBookReturned is not called.
        if (book == null)
        {
            Zaltaria.NLogger.NLogger.Error(StringDecoder.Decode(21315612), null, StringDecoder.Decode(21315628), 75);
            return;
        }

        Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.BookActionResult result = await bookshelfService.DoBookActionAsync(book);
        Zaltaria.NLogger.NLogger.Debug($"{StringDecoder.Decode(21315755)}{result.Status}{StringDecoder.Decode(21315954)}{result.Message}{StringDecoder.Decode(21315946)}", StringDecoder.Decode(21315628), 80);
        switch (result.Status)
        {
            case Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.BookActionResultStatus.Success:
                Zaltaria.NLogger.NLogger.Info(StringDecoder.Decode(21315857), StringDecoder.Decode(21315628), 84);
                if (Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Book.CanReturn(book))
                {
                    // A null list from GetBooksAsync yields a null storedBook, so deletion is
                    // skipped rather than throwing.
                    Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Book storedBook = (await bookshelfService.GetBooksAsync())?.Find(IsSameBook);
                    if (storedBook != null)
                    {
                        await bookshelfService.DeleteBookAsync(storedBook);
                    }
                }

                // Runs on every Success, whether or not a stored copy was found and deleted.
                onBookReturned();
                break;
            // Both statuses show the same error message; statuses not listed here fall through
            // with no message and no callback.
            case Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.BookActionResultStatus.Genericerror:
            case Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.BookActionResultStatus.NotEnoughSpace:
                Zaltaria.NLogger.NLogger.Info(StringDecoder.Decode(21315852), StringDecoder.Decode(21315628), 100);
                ((CommonLib.Services.Interfaces.IDialogService)dialogService).ShowGenericMessageBox(GetErrorMessage());
                break;
            case Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.BookActionResultStatus.AlreadyDownloaded:
                Zaltaria.NLogger.NLogger.Info(StringDecoder.Decode(21315883), StringDecoder.Decode(21315628), 105);
                ((CommonLib.Services.Interfaces.IDialogService)dialogService).ShowGenericMessageBox(global::App.Bookshelf.UiStrings.BookAlreadyDownloaded);
                break;
        }
    }

    private CommonLib.Models.ReadableString CreateTitle() => new CommonLib.Models.ReadableString(string.Concat(global::App.Bookshelf.UiStrings.ReturnBookLabel(), " ", book.Title));

    private bool IsSameBook(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Book storedBook) => storedBook.Id == book.Id;

    private static string GetErrorMessage() => global::App.Bookshelf.UiStrings.AN_ERROR_OCCURRED_WHILE_OPERATION;
}
