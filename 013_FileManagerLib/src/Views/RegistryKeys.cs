namespace FileManagerLib.Views;

/// <summary>
/// Where the Direct Braille program records its setup.
/// </summary>
internal static class RegistryKeys
{
    public const string OpenPeopleSetupinfoRegistryPath = @"SOFTWARE\OpenPeople\SetupInfo";
    public const string OpenPeopleRecognizedExtensionsValue = "RecognizedExtensions";
}
