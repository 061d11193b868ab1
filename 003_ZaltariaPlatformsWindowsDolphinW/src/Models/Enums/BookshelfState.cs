using System.ComponentModel;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums
{
    /// <summary>
    /// Enumeration containing entries used for determining if the bookshelf is initialized.
    /// </summary>
    /// <remarks>
    /// Do not change any of the <see cref="BookshelfState"/> values as the values are used in the database as entry for the bookshelf state.
    /// </remarks>
    [DefaultValue(NotInitialized)]
    public enum BookshelfState
    {
        /// <summary>
        /// This is also the CLR default for an unset field, so it matches the DefaultValue
        /// attribute.
        /// </summary>
        NotInitialized = 0,

        InProcess = 1,

        Initialized = 2,

        /// <summary>
        /// The name the bookshelf service gives the state while it initializes.
        /// </summary>
        Initializing = InProcess
    }
}
