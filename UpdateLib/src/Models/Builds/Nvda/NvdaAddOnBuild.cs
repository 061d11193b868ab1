namespace UpdateLib.Models.Builds.Nvda
{
    /// <summary>
    /// An NVDA add-on, such as the Acapela voices engine. Installing it needs NVDA closed.
    /// </summary>
    public sealed class NvdaAddOnBuild : Build
    {
    }
}
