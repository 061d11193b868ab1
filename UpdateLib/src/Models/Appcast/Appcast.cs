using UpdateLib.Models.Builds;

namespace UpdateLib.Models.Appcast
{
    /// <summary>
    /// The feed document: the assets on offer and the installer's redirect.
    /// </summary>
    public sealed class Appcast
    {
        public Redirect Redirect { get; set; }

        public List<Build> Assets { get; set; } = [];
    }
}
