using CommonLib.Models;

namespace CommonLib.ViewModels;

/// <summary>
/// Base view model for individual items within a menu.
/// </summary>
public abstract class AbstractBaseMenuItemViewModel : AbstractBaseViewModel
{
    /// <summary>
    /// Indicates whether this item's parent container is currently selected.
    /// </summary>
    private bool _isContainerSelected;

    /// <summary>
    /// The display title for this menu item, supporting both visual and TTS (text-to-speech) representations.
    /// </summary>
    private ReadableString _title;

    /// <summary>
    /// Gets or sets whether this item's parent container is selected. Notifies on change.
    /// </summary>
    public bool IsContainerSelected
    {
        get => _isContainerSelected;
        set
        {
            // Notifies on every assignment, including an unchanged value.
            _isContainerSelected = value;
            OnPropertyChanged(nameof(IsContainerSelected));
        }
    }

    /// <summary>
    /// Gets or sets the display title for this menu item. Notifies on change.
    /// </summary>
    public ReadableString Title
    {
        get => _title;
        set
        {
            // Notifies on every assignment, including an unchanged value.
            _title = value;
            OnPropertyChanged(nameof(Title));
        }
    }

    /// <summary>
    /// Gets the string used by the text-to-speech engine to announce this item.
    /// Override in derived classes to provide custom speech behavior.
    /// </summary>
    public virtual string GetTtsString()
    {
        // This class never assigns Title, so a derived type or caller must set it before speech is
        // requested.
        return Title.TtsString;
    }
    /// <summary>
    /// Performs the action associated with this menu item when it is triggered (e.g., selected or activated).
    /// Each derived type defines its own behavior.
    /// </summary>
    public abstract void TriggerItem();
}
