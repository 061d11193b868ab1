namespace KeyBRF.Cirrus.Constants;

/// <summary>
/// Information log texts of the file hand-over between copies, and its logger name.
/// </summary>
internal static class Info
{
    public const string ExistingInstanceManager = nameof(ExistingInstanceManager);
    public const string OnExistingInstanceManagerStart = "Listening for files from other copies";
    public const string OnSendToExisting = "Sending to the running copy: ";
    public const string PipeConnected = "Connected to the running copy";
    public const string ProcessNavigation = "Opening: ";
    public const string StopMonitoring = "Stopped listening for files";
}
