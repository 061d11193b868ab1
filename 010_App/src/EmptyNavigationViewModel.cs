using CommonLib.Styles;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

/// <summary>
/// The reader's theme: its colours follow the program's theme, light text on black in the dark
/// theme and dark text on white otherwise.
/// </summary>
internal sealed class EmptyNavigationViewModel : IReaderThemeProvider
{
    public ReaderTheme GetReaderTheme()
    {
        return ApplicationTheme.AppliedTheme == ApplicationTheme.Theme.Dark
            ? new ReaderTheme("#FFFFFF", "#000000", "#FFFF00", "#00FFFF", "#FF00FF")
            : new ReaderTheme("#000000", "#FFFFFF", "#FFFF00", "#00FFFF", "#FF00FF");
    }
}
