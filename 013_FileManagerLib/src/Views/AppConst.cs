namespace FileManagerLib.Views;

/// <summary>
/// The value under CommonConst.RegistoryPath that holds the Office theme id.
/// </summary>
internal static class AppConst
{
    public const string ThemeKey = "UI Theme";
}
