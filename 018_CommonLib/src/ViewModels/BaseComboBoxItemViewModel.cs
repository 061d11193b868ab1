namespace CommonLib.ViewModels;

/// <summary>
/// Base class for items displayed in a WPF combo box.
/// </summary>
public class BaseComboBoxItemViewModel
{
    /// <summary>
    /// The text shown in the combo box dropdown and selection field.
    /// </summary>
    public string DisplayName { get; set; }

    /// <summary>
    /// Returns the display name, used by WPF to show the item in the combo box.
    /// </summary>
    public override string ToString()
    {
        // Falls back to the default object text when DisplayName is null. An empty DisplayName is
        // shown as an empty string.
        var toString = DisplayName ?? base.ToString();
        return toString;
    }
}
