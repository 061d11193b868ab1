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

    public void Subscribe(global::System.EventHandler handler) => closeRequested += handler;

    public void Unsubscribe(global::System.EventHandler handler) => closeRequested -= handler;

    public void Subscribe(global::System.EventHandler<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.BookNavigationType> handler) => navigationRequested += handler;

    public void Unsubscribe(global::System.EventHandler<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.BookNavigationType> handler) => navigationRequested -= handler;

    /// <summary>
    /// A menu entry: its label, and the command it runs.
    /// </summary>
    protected void AddItem(string label, global::System.Action action)
    {
        menuItems.Add(CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(label, string.Empty, new CommonLib.Utils.DelegateCommand(_ => action())));
    }
}
