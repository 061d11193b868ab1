namespace CommonLib.Resources;

internal static class Strings
{
    public const string TagInvalidIncomingMessage = "Invalid incoming update message: no type and no content";
}
