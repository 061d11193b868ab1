using BrailleReaderLib;

/// <summary>
/// Map interaction manager interface
/// </summary>
public interface IMapInteractionManager
{
    void ApplyAllSettings(App.GraphSettings.KEYMAPEditViewModel editor);

    /// <summary>
    /// The result reports whether the value was set, and persist also saves it to the settings.
    /// </summary>
    bool TrySetValue(ValueDescriptor descriptor, object value, bool persist);
    /// <summary>
    /// Sets one graph boundary edge and always saves it; an empty or inverted range is refused.
    /// </summary>
    bool TrySetBoundary(ValueDescriptor descriptor, double value);

    /// <summary>
    /// Asks the user for a value in a text entry dialog
    /// </summary>
    /// <param name="title">Title of the dialog</param>
    /// <param name="currentValue">Text the entry starts with</param>
    /// <returns>The entered value, or null if none was submitted</returns>
    object PromptForValue(string title, string currentValue);

    /// <summary>
    /// Gets the value of an option
    /// </summary>
    /// <param name="option">Name of the option</param>
    /// <returns>Value of the option</returns>
    object GetOption(GraphOption option);
}
