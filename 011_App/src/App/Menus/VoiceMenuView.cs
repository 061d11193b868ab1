/*
 * A WPF list view for voice menu items that sends Enter, Delete, double-click and context-menu
 * choices to its view model. On load it refreshes the items, hooks the list's context-menu opening
 * event and builds a two-entry context menu. On unload it empties and drops that menu and unhooks
 * the handler. The context menu opens only when the selected item is an InstalledVoiceMenuItem.
 */
namespace App.Menus;

public sealed class VoiceMenuView : CommonLib.Views.BaseMenuListView
{
    private CommonLib.Views.BaseContextMenu? _contextMenu;

    public VoiceMenuView()
    {

        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    public VoiceMenuViewModel? ViewModel => DataContext as VoiceMenuViewModel;

    private void OnContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
    {
        // Marking the event handled cancels the menu, so it stays closed when nothing is selected
        // or the selection is not an installed voice.
        if (ViewModel?.SelectedItem is not InstalledVoiceMenuItem)
        {
            e.Handled = true;
            return;
        }
    }

    protected override void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        ViewModel?.ActivateSelectedItemAsync();

        e.Handled = true;
    }

    protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
    {
        // Auto-repeated keys go straight to the base handler, so holding Enter or Delete does not
        // activate or prompt again.
        if (e.IsRepeat)
        {
            base.OnKeyDown(e);

            return;
        }

        switch (e.Key)
        {
            case System.Windows.Input.Key.Enter:
                e.Handled = true;
                ViewModel?.ActivateSelectedItemAsync();
                break;
            case System.Windows.Input.Key.Delete:
                e.Handled = true;
                // For other selections, Delete is still marked handled but does nothing.
                if (ViewModel?.SelectedItem is InstalledVoiceMenuItem)
                {
                    ViewModel.PromptRemoveVoice();
                }

                break;
        }

        base.OnKeyDown(e);
    }

    private void OnUnloaded(object sender, System.Windows.RoutedEventArgs e)
    {
        if (_contextMenu != null)
        {
            _contextMenu.Items.Clear();
            _contextMenu = null;
        }

        ListViewItems.ContextMenuOpening -= OnContextMenuOpening;
    }

    private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
    {
        ViewModel?.RefreshItems(null);

        ListViewItems.ContextMenuOpening += OnContextMenuOpening;

        // A fresh menu is made on each load because OnUnloaded clears and releases the previous
        // one.
        _contextMenu = new CommonLib.Views.BaseContextMenu();

        BuildContextMenu();
    }

    private void BuildContextMenu()
    {
        // Without a view model the commands cannot be bound, so no menu is attached.
        if (ViewModel == null || ListViewItems == null)
        {
            return;
        }

        System.Collections.Generic.List<System.Windows.Controls.MenuItem?> menuItems =
        [
            CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(ResourceStrings.GetText068(), string.Empty, new CommonLib.Utils.DelegateCommand(ViewModel.ActivateSelectedItemAsync)),
            CommonLib.Utils.ContextMenuUtil.CreateContextMenuItem(ResourceStrings.GetRemoveVoiceText(), string.Empty, new CommonLib.Utils.DelegateCommand(ViewModel.PromptRemoveVoice))
        ];

        foreach (System.Windows.Controls.MenuItem? menuItem in menuItems)
        {
            _contextMenu?.Items.Add(menuItem);

            System.Windows.Controls.MenuItem item = menuItem;
            // The accessible name joins the header, a resource string and the gesture text.
            System.Windows.Automation.AutomationProperties.SetName(item, $"{menuItem.Header}{StringResources.GetString(-611990239)}{menuItem.InputGestureText}");
        }

        ListViewItems.ContextMenu = _contextMenu;
        
    }
}
