using System;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// Immutable event data: the navigation type and whether the user started it.
/// </summary>
public sealed class BookNavigationEventArgs : EventArgs
{
    private readonly BookNavigationType _navigationType;
    private readonly bool _isUserInitiated;

    public BookNavigationEventArgs(BookNavigationType navigationType, bool isUserInitiated)
    {
        _navigationType = navigationType;
        _isUserInitiated = isUserInitiated;
    }

    public bool Succeeded() => _isUserInitiated;

    public BookNavigationType GetNavigationType() => _navigationType;
}
