namespace CommonLib.ViewModels;

/// <summary>
/// Base view model for a menu item that contains a WPF combo box.
/// </summary>
public class ComboBoxMenuItemViewModel<T> : AbstractBaseMenuItemViewModel
    where T : BaseComboBoxItemViewModel
{
    /// <summary>
    /// The currently selected item in the combo box.
    /// </summary>
    private T _selectedItem;
    /// <summary>
    /// The font size used to render the item's label.
    /// </summary>
    protected double _fontSize = 19;

    /// <summary>
    /// The list of options displayed in the combo box.
    /// </summary>
    private List<T> _items = [];

    /// <summary>
    /// Gets or sets the font size of the item in the container. Notifies on change.
    /// </summary>
    public double FontSize
    {
        get => _fontSize;
        set
        {
            _fontSize = value;
            OnPropertyChanged(nameof(FontSize));
        }
    }

    /// <summary>
    /// Gets or sets the list of items shown in the combo box. Notifies on change.
    /// </summary>
    public List<T> Items
    {
        get => _items;
        set
        {
            // Compares references. Assigning the same list instance raises nothing even if its
            // contents changed, so a new list is needed to refresh the view.
            if (_items == value) return;
            _items = value;
            OnPropertyChanged(nameof(Items));
        }
    }

    /// <summary>
    /// Gets or sets the currently selected item. Notifies on change.
    /// </summary>
    public T SelectedItem
    {
        get => _selectedItem;
        set
        {
            // With T limited to classes, == compares references here. Reselecting the same
            // instance raises no notification.
            if (_selectedItem == value) return;
            _selectedItem = value;
            OnPropertyChanged(nameof(SelectedItem));
        }
    }
    /// <summary>
    /// Called when the user triggers this item. Base implementation does nothing.
    /// Derived classes override this to define behavior.
    /// </summary>
    public override void TriggerItem()
    {
    }
}
