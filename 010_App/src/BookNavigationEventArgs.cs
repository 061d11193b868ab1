using System;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// Immutable event data: the navigation type and whether the navigation succeeded.
/// </summary>
public sealed class BookNavigationEventArgs : EventArgs
{
    private readonly BookNavigationType _navigationType;
    private readonly bool _succeeded;

    public BookNavigationEventArgs(BookNavigationType navigationType, bool succeeded)
    {
        _navigationType = navigationType;
        _succeeded = succeeded;
    }

    public bool Succeeded() => _succeeded;

    public BookNavigationType GetNavigationType() => _navigationType;
}
