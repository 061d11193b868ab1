using System;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// Both values are set once in the constructor and never change afterwards.
/// </summary>
public sealed class ReaderNavigationEventArgs : EventArgs
{
    public ReaderNavigationMode NavigationMode { get; }

    public bool IsInternal { get; }

    public ReaderNavigationEventArgs(ReaderNavigationMode navigationMode, bool isInternal)
    {
        NavigationMode = navigationMode;
        IsInternal = isInternal;
    }

    public bool Succeeded() => IsInternal;

    public ReaderNavigationMode GetNavigationMode() => NavigationMode;
}
