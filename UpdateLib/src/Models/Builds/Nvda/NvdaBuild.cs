namespace UpdateLib.Models.Builds.Nvda
{
    /// <summary>
    /// The NVDA screen reader. Installing it needs NVDA closed.
    /// </summary>
    public sealed class NvdaBuild : Build
    {
    }
}
