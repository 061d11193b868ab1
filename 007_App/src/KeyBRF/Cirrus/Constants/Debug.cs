namespace KeyBRF.Cirrus.Constants;

/// <summary>
/// Debug log texts of the file hand-over between copies.
/// </summary>
internal static class Debug
{
    public const string ClientConnected = "Another copy connected";
    public const string ClientDisconnected = "Another copy disconnected";
    public const string OpenFile = "Opening in the editor: ";
    public const string WaitForConnectAsync = "Waiting for another copy";
}
