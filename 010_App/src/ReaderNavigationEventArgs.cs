using System;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// Both values are set once in the constructor and never change afterwards.
/// </summary>
public sealed class ReaderNavigationEventArgs : EventArgs
{
    public ReaderNavigationMode NavigationMode { get; }

    public bool HasSucceeded { get; }

    public ReaderNavigationEventArgs(ReaderNavigationMode navigationMode, bool succeeded)
    {
        NavigationMode = navigationMode;
        HasSucceeded = succeeded;
    }

    public bool Succeeded() => HasSucceeded;

    public ReaderNavigationMode GetNavigationMode() => NavigationMode;
}
