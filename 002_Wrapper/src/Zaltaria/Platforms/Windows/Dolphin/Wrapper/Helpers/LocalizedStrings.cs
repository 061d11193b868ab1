namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;

/// <summary>
/// Hidden strings of the helpers. The texts are not recovered: each id gives back its own digits.
/// </summary>
internal static class LocalizedStrings
{
    public static string GetString(int id) => id.ToString();
}
