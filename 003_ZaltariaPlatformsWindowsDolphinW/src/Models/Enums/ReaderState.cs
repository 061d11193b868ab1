using System.ComponentModel;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// This attribute is metadata only; default(ReaderState) is NotInitialized because it is member 0.
/// </summary>
[DefaultValue(ReaderState.NotInitialized)]

public enum ReaderState
{
    #region Enumerator Members

    NotInitialized,
    Initialized,

    // The state before the reader is initialized, under the name the reader service checks.
    Idle = NotInitialized

    #endregion
}
