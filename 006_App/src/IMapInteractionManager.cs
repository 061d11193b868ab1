using BrailleReaderLib;

/// <summary>
/// Map interaction manager interface
/// </summary>
public interface IMapInteractionManager
{
    void ApplyStyle(App.GraphSettings.KEYMAPEditViewModel style);

    /// <summary>
    /// The result reports whether the value was set, and throwIfNotFound lets an unmatched
    /// descriptor raise an error instead.
    /// </summary>
    bool TrySetValue(ValueDescriptor descriptor, object value, bool throwIfNotFound);
    /// <summary>
    /// Numeric counterpart of TrySetValue, with no option to throw.
    /// </summary>
    bool TrySetNumber(ValueDescriptor descriptor, double value);

    /// <summary>
    /// Gets the value of a property for an item
    /// </summary>
    /// <param name="name">Name of the item (path)</param>
    /// <param name="property">Property to retrieve</param>
    /// <returns>Value of the property or null if not found</returns>
    object GetProperty(string name, string property);

    /// <summary>
    /// Gets the value of an option
    /// </summary>
    /// <param name="option">Name of the option</param>
    /// <returns>Value of the option</returns>
    object GetOption(GraphOption option);
}
