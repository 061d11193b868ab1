namespace KeyBRF.Cirrus.Constants;

/// <summary>
/// Warning log texts of the file hand-over between copies.
/// </summary>
internal static class Warn
{
    public const string OpenFileFailed = "Could not open: ";
}
