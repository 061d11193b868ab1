using CommonLib.Utils;

namespace CommonLib.ViewModels;

/// <summary>
/// Base view model for menu items that support a checked/unchecked state and optional enable/disable.
/// Used as the foundation for checkbox-style options in the settings menu.
/// </summary>
public class CheckableMenuItemViewModel : AbstractBaseMenuItemViewModel
{
    /// <summary>
    /// Whether the item is currently checked (on) or unchecked (off).
    /// </summary>
    protected bool _isItemChecked;

    /// <summary>
    /// The font size used to render the item's label.
    /// </summary>
    protected double _fontSize = 19.2;

    /// <summary>
    /// Whether the item is currently enabled. Disabled items are visible but not interactive.
    /// </summary>
    protected bool _isItemEnabled = true;

    /// <summary>
    /// Gets or sets whether this item is checked. Notifies on change.
    /// </summary>
    public bool IsItemChecked
    {
        get => _isItemChecked;
        set
        {
            // Notifies on every assignment. The spoken text from GetTtsString depends on this
            // value.
            _isItemChecked = value;
            OnPropertyChanged(nameof(IsItemChecked));
        }
    }

    /// <summary>
    /// Gets or sets whether this item is enabled. Notifies on change.
    /// </summary>
    public bool IsItemEnabled
    {
        get => _isItemEnabled;
        set
        {
            _isItemEnabled = value;
            OnPropertyChanged(nameof(IsItemEnabled));
        }
    }

    /// <summary>
    /// Gets or sets the font size used to render the item's label. Notifies on change.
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
    /// Command triggered when the item's checkbox is toggled.
    /// </summary>
    public DelegateCommand CheckboxCommand { get; set; }

    /// <summary>
    /// Called when the item is triggered. Base implementation does nothing.
    /// Derived classes override this to define specific behavior.
    /// </summary>
    public override void TriggerItem()
    {
    }

    /// <summary>
    /// Returns a string combining the item's label with its checked state and enable status,
    /// for use by the text-to-speech engine. Optionally inverts the current checked state
    /// to announce what the new state will be after a toggle.
    /// </summary>
    public string GetCheckableName(bool toggleValue = false)
    {
        // ^ binds tighter than ?:, so this is toggleValue XOR IsItemChecked. Example: for a
        // checked item with toggleValue true, the NotChecked text is spoken, which is the state
        // after the toggle.
        var checkedText = toggleValue ^ IsItemChecked ? Resources.strings.Checked : Resources.strings.NotChecked;
        // Parts are joined with ". ", in the order title, checked text, disabled text. Enabled
        // items end after the checked text.
        return !IsItemEnabled ? $"{Title.TtsString}. {checkedText}. {Resources.strings.Disabled}" : $"{Title.TtsString}. {checkedText}";
    }

    /// <summary>
    /// Returns the TTS string for this item. For checkable items, this includes the
    /// checked or unchecked state and whether it is enabled or disabled.
    /// </summary>
    public override string GetTtsString()
    {
        // Speaks the current state, without the toggle inversion.
        return GetCheckableName();
    }
}
