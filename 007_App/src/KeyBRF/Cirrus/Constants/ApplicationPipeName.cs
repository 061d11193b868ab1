namespace KeyBRF.Cirrus.Constants;

/// <summary>
/// The named pipe a second copy hands its file to the running copy through.
/// </summary>
internal static class ApplicationPipeName
{
    public const string Format = "KeyBRF.OpenFile";
}
