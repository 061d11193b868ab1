/// <summary>
/// Supplies a ReaderTheme through one parameterless getter.
/// </summary>
public interface IReaderThemeProvider
{
    Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ReaderTheme GetReaderTheme();
}
