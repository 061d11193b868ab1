namespace KeyBRF.Cirrus.Constants;

/// <summary>
/// Error log texts of the file hand-over between copies.
/// </summary>
internal static class Error
{
    public const string PipeSendFailed = "Could not send the file to the running copy";
}
