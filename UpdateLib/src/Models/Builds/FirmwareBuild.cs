namespace UpdateLib.Models.Builds
{
    /// <summary>
    /// The device firmware. Installing it needs the device free, so it is never installed unasked.
    /// </summary>
    public sealed class FirmwareBuild : Build
    {
    }
}
