/*
 * Base view model for dialog-style menus that remembers which list position was last activated and
 * returns keyboard focus to it. SelectedIndex is recorded when an item is triggered or when
 * UpdateSelectedIndex is called, and it is reset to 0 on a NEW navigation. It is used whenever the
 * items are replaced through SetItems or focus is requested through ViewModelFocus. Width starts
 * at the width of the screen work area.
 */
using CommonLib.Extensions;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using System.Windows;
using System.Windows.Threading;

namespace App.Bookshelf;

public class
DialogMenuViewModel : AbstractBaseMenuViewModel
{
    protected readonly IFileManagerDialogService DialogService;

    /// <summary>
    /// Position in _listItems that focus goes back to. IndexOf yields -1 when the item is not in
    /// the list, and ViewModelFocus clamps that to 0.
    /// </summary>
    protected int SelectedIndex;

    private string headerTitle = string.Empty;

    private double width;

    public string
    HeaderTitle
    {
        get => headerTitle;
        set
        {
            headerTitle = value;
            OnPropertyChanged(nameof(HeaderTitle));
        }
    }

    public double
    Width
    {
        get => width;
        set
        {
            width = value;
            OnPropertyChanged(nameof(Width));
        }
    }

    public
DialogMenuViewModel(INavigationService navigationService, IFileManagerDialogService dialogService) :
        base(navigationService)
    {
        DialogService = dialogService;
        Width = SystemParameters.WorkArea.Width;
    }

    public override void
    TriggerSelectedItem()
    {
        AbstractBaseMenuItemViewModel? item = _selectedItem;
        if (item == null)
        {
            return;
        }

        // The position is stored before the item is triggered. If triggering navigates away and
        // the list is later rebuilt through SetItems, focus then returns to this position.
        SelectedIndex = _listItems.IndexOf(item);
        item.TriggerItem();
    }

    public override void
    ViewModelFocus()
    {
        ViewModelFocus(Math.Max(SelectedIndex, 0));
    }

    public virtual void
    UpdateSelectedIndex()
    {
        if (SelectedItem == null)
        {
            return;
        }

        SelectedIndex = _listItems.IndexOf(SelectedItem);
    }

    public override void
    OnNavigatedTo(NavigationContext context)
    {
        if (context.NavigationType is NavigationType.NEW)
        {
            SelectedIndex = 0;
        }
    }

    public override void
    SetItems(IEnumerable<AbstractBaseMenuItemViewModel> items, MenuListFocus? focus = null)
    {
        _listItems.Clear();
        _listItems.AddRange(items);

        OnPropertyChanged(nameof(ListItems));

        // Focusing is queued at Render priority, so it runs after pending data-binding work for
        // the ListItems change rather than against the old list.
        _ = DispatcherHelper.Dispatcher.BeginInvoke(() => FocusSelectedItem(), DispatcherPriority.Render);
    }

    private void
    FocusSelectedItem()
    {
        ListItemsFocusCommand?.Execute(SelectedIndex);
    }
}
