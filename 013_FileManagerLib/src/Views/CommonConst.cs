namespace FileManagerLib.Views;

/// <summary>
/// The key under the current user that holds the Office theme the Office dialogs follow.
/// </summary>
internal static class CommonConst
{
    public const string RegistoryPath = @"Software\Microsoft\Office\16.0\Common";
}
