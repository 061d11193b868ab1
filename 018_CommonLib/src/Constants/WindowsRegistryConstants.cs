namespace CommonLib.Constants;

public static class WindowsRegistryConstants
{
    public const string PersonalizeRegistryPath = @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";
    public const string AppsThemeRegistryValueName = "AppsUseLightTheme";
    public const string ClevoRegistryPath = @"SOFTWARE\Clevo";
    public const string ClevoRegistryPositionValue = "Position";
}
