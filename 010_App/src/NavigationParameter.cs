/// <summary>
/// The parameters the reader's mode menu reads: the modes, the one selected, and the command run
/// with the chosen index.
/// </summary>
internal static class NavigationParameter
{
    public const string AvailableReaders = nameof(AvailableReaders);

    public const string SelectedReadbackIndex = nameof(SelectedReadbackIndex);

    public const string ActionToTake = nameof(ActionToTake);
}
