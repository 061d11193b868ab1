using CommonLib.Extensions;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using CommonLib.Helpers;
using System.Windows.Threading;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;

namespace CommonLib.ViewModels;

/// <summary>
/// Base view model for menu screens, providing navigation, item management, and focus control.
/// </summary>
public abstract class AbstractBaseMenuViewModel : NavigationAwareViewModel
{
    /// <summary>
    /// Command that sets focus on the first item in the menu list.
    /// </summary>
    [SuppressMessage("Design", "SA1011")]
    [SuppressMessage("Design", "SA1013")]
    public DelegateCommand ListItemsFocusCommand { get; set; }

    /// <summary>
    /// The currently selected menu item.
    /// </summary>
    protected AbstractBaseMenuItemViewModel _selectedItem;

    /// <summary>
    /// Observable collection of menu items displayed in this menu.
    /// </summary>
    protected readonly ObservableCollection<AbstractBaseMenuItemViewModel> _listItems = [];

    /// <summary>
    /// Initializes the menu with a navigation service.
    /// </summary>
    protected AbstractBaseMenuViewModel(INavigationService navigationService)
        : base(navigationService)
    {
    }

    /// <summary>
    /// Gets or sets the collection of menu items. Replacing the collection clears all existing items
    /// and selects the first item.
    /// </summary>
    public ObservableCollection<AbstractBaseMenuItemViewModel> ListItems
    {
        // The collection instance never changes. Assigning ListItems copies the given items into
        // it, so bindings keep the same reference.
        get => _listItems;

        // Assigning goes through SetItems, so it also queues a focus request.
        [SuppressMessage("Design", "SA1013")]
        [SuppressMessage("Design", "SA1011")]
        set => SetItems(value);
    }

    /// <summary>
    /// Gets or sets the currently selected menu item. Notifies on change.
    /// </summary>
    public AbstractBaseMenuItemViewModel SelectedItem
    {
        get => _selectedItem;
        set
        {
            _selectedItem = value;
            OnPropertyChanged(nameof(SelectedItem));
        }
    }

    /// <summary>
    /// Replaces all items in the menu and optionally sets the selected item.
    /// </summary>
    public virtual void SetItems(
        [SuppressMessage("Design", "SA1011")] IEnumerable<AbstractBaseMenuItemViewModel> items,
        [SuppressMessage("Design", "SA1013")] MenuListFocus? menuListFocus = null)
    {
        // Clear and AddRange raise collection-change events before ListItems itself is announced.
        _listItems.Clear();
        _listItems.AddRange(items);
        OnPropertyChanged(nameof(ListItems));
        // Posted at Loaded priority so focus runs after the view has laid out and rendered the new
        // items, not while they are still being generated. A null menuListFocus is passed to the
        // command unchanged.
        DispatcherHelper.Dispatcher.BeginInvoke(
            new Action(() => ListItemsFocusCommand?.Execute(menuListFocus)),
            DispatcherPriority.Loaded);
    }

    /// <summary>
    /// Adds a single item to the menu. Optionally inserts at a specific index.
    /// </summary>
    public virtual void AddItem(AbstractBaseMenuItemViewModel item, int index = -1)
    {
        // A negative index, including the default -1, or an index at or past Count appends.
        // Example: with 3 items, index 3 or 7 adds at the end, and index 1 inserts second.
        var shouldInsert = index >= 0 && index < _listItems.Count;
        if (shouldInsert)
        {
            _listItems.Insert(index, item);
        }
        else
        {
            _listItems.Add(item);
        }

        // Sets the backing field directly, so no SelectedItem notification is raised. Only
        // ListItems is announced.
        _selectedItem = item;
        OnPropertyChanged(nameof(ListItems));
    }

    /// <summary>
    /// Removes specified items from the menu and focuses on a given item.
    /// </summary>
    public virtual void RemoveItems(
        [SuppressMessage("Design", "SA1011")] IEnumerable<AbstractBaseMenuItemViewModel> items,
        [SuppressMessage("Design", "SA1011")] AbstractBaseMenuItemViewModel focusedItem)
    {
        // Except uses default equality and also removes duplicates, so each remaining item appears
        // once, in its original order.
        var list = _listItems.Except(items).ToList();
        // Set before SetItems so the rebuild keeps this selection. No SelectedItem notification is
        // raised.
        _selectedItem = focusedItem;
        SetItems(list);
    }

    /// <summary>
    /// Triggers the action on the currently selected item.
    /// </summary>
    public virtual void TriggerSelectedItem()
    {
        // Does nothing when no item is selected.
        _selectedItem?.TriggerItem();
    }

    /// <summary>
    /// Navigates back in the specified region.
    /// </summary>
    public virtual void GoBack(RegionType regionType = RegionType.Main)
    {
        _navigationService.NavigateBack(regionType);
    }

    /// <summary>
    /// Restores focus to the menu list.
    /// </summary>
    public override void ViewModelFocus()
    {
        // Passing null lets the view's focus command pick its default target. The overload below
        // passes a position instead.
        ListItemsFocusCommand?.Execute(null);
    }

    /// <summary>
    /// Restores focus to the menu list at a specific index.
    /// </summary>
    public void ViewModelFocus(int index)
    {
        ListItemsFocusCommand?.Execute(index);
    }
}
