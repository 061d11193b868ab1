public sealed class DefaultView: IBookInfoSource
{
    public DefaultView()
    {
    }
}

public sealed partial class PositionKey
{
    private string bookId = string.Empty;

    private string itemId = string.Empty;

    private int start = -1;

    private int end = -1;

    /// <summary>
    /// A call with no arguments binds here rather than to the all-default overload, so the field
    /// initializers stand and the property setters are not run.
    /// </summary>
    public PositionKey()
    {
    }

    public PositionKey(string bookId = "", string itemId = "", int start = -1, int end = -1)
    {
        BookId = bookId;
        ItemId = itemId;
        Start = start;
        End = end;
    }

    public override string ToString()
    {
        return $"{StringDecoder.Decode(21315337)}{ItemId}{StringDecoder.Decode(21315377)}{End}{StringDecoder.Decode(21315364)}{Start}{StringDecoder.Decode(21299662)}{Length}{StringDecoder.Decode(21315545)}{BookId}";
    }

    public override bool Equals(object obj)
    {
        PositionKey other = obj as PositionKey;
        // Equality uses only BookId, ItemId, Start and End, so Length never affects it; keep this
        // field list identical to the one in GetHashCode.
        return other != null && BookId == other.BookId && ItemId == other.ItemId && Start == other.Start && End == other.End;
    }

    public override int GetHashCode()
    {
        // Must combine exactly the fields Equals compares, or equal keys land in different hash
        // buckets and dictionary lookups miss.
        return global::System.HashCode.Combine<string, string, int, int>(BookId, ItemId, Start, End);
    }
}

internal sealed partial class SoundPlayer: global::System.IDisposable
{
    private readonly global::System.Windows.Media.MediaPlayer player;

    private bool isDisposed;

    private readonly string soundFilePath;

    private SoundPlayer()
    {
        player = new global::System.Windows.Media.MediaPlayer();
        soundFilePath = global::System.IO.Path.Combine(global::System.AppDomain.CurrentDomain.BaseDirectory, StringDecoder.Decode(21304028), StringDecoder.Decode(21304012), StringDecoder.Decode(21304063));
        // End and failure share one handler, so a failed file is cleaned up the same way as one
        // that played through.
        player.MediaEnded += OnPlaybackStopped;
        player.MediaFailed += OnPlaybackStopped;
    }

    /// <summary>
    /// Lazy's default mode builds at most one player even under concurrent first access; the
    /// private constructor leaves this as the only way to create one.
    /// </summary>
    private static readonly global::System.Lazy<SoundPlayer> lazyInstance = new global::System.Lazy<SoundPlayer>(() => new SoundPlayer());

    public void Dispose()
    {
        // A second Dispose call does nothing.
        if (!isDisposed)
        {
            ReleasePlayer();
            isDisposed = true;
            global::System.GC.SuppressFinalize(this);
        }
    }
}

public sealed class StateChangedEventArgs: global::System.EventArgs
{
    private readonly bool state;

    public StateChangedEventArgs(bool state)
    {
        this.state = state;
    }
}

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
    public override async global::System.Threading.Tasks.Task<bool> HandleKeyAsync(global::System.Windows.Input.KeyEventArgs args)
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
}

[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCode]
internal sealed class LocalizedStrings
{
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal LocalizedStrings()
    {
    }
}

public sealed class ProviderListViewModel: PresenterViewModelBase
{
    public ProviderListViewModel(CommonLib.Services.Interfaces.INavigationService navigationService, FileManagerLib.Services.Interface.IFileManagerDialogService dialogService, IContentService contentService): base(navigationService, dialogService, contentService)
    {
        HeaderTitle = global::App.Bookshelf.UiStrings.ProvidersTitle;
    }

    public override void OnNavigatedTo(CommonLib.Models.NavigationContext context)
    {
        base.OnNavigatedTo(context);
        // Queued at Background priority so loading starts after higher-priority dispatcher work;
        // the returned task is dropped, so the try/catch in LoadProvidersAsync is the only error
        // handling.
        CommonLib.Helpers.DispatcherHelper.Dispatcher.InvokeAsync(new global::System.Action(() => LoadProvidersAsync()), global::System.Windows.Threading.DispatcherPriority.Background);
    }

    private async global::System.Threading.Tasks.Task LoadProvidersAsync()
    {
        try
        {
            ShowProviders(pageStore.GetProviders(), (Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.ContentProviderType)1);
        }
        catch (global::System.Exception ex)
        {
            Zaltaria.NLogger.NLogger.Error(StringDecoder.Decode(21329677), ex, StringDecoder.Decode(21329874), 42);
        }
    }
}

public sealed class NavigationMenuItem: CommonLib.ViewModels.AbstractBaseMenuItemViewModel
{
    private readonly CommonLib.Services.Interfaces.INavigationService navigationService;

    public NavigationMenuItem(CommonLib.Services.Interfaces.INavigationService navigationService)
    {
        this.navigationService = navigationService;
        base.Title = new CommonLib.Models.ReadableString(global::App.Bookshelf.UiStrings.BookshelfTitle);
    }

    public override void TriggerItem()
    {
        navigationService.NavigateTo(typeof(BookshelfPageViewModel), null, null, (CommonLib.Models.NavigationType)3, (CommonLib.Models.Navigations.Regions.RegionType)0);
    }
}

internal abstract class ContextMenuHandlerBase
{
    protected global::App.Bookshelf.BookReaderViewModel host;

    private global::System.EventHandler closeRequested;

    private global::System.EventHandler<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.BookNavigationType> navigationRequested;

    public abstract void Initialize();

    public global::System.Collections.Generic.List<object> menuItems = new global::System.Collections.Generic.List<object>();

    public ContextMenuHandlerBase(global::App.Bookshelf.BookReaderViewModel host)
    {
        this.host = host;
        // Initialize is virtual and runs from this constructor, so an override sees host and the
        // already-created menuItems list, but any field assigned in a derived constructor body is
        // still unset at that point.
        Initialize();
    }
}
