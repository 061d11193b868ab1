/// <summary>
/// Theme provider that declares no members of its own.
/// </summary>
internal sealed class EmptyNavigationViewModel : IReaderThemeProvider
{
}
