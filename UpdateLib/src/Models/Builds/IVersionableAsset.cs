namespace UpdateLib.Models.Builds
{
    /// <summary>
    /// An installable asset that the appcast lists and the update service installs.
    /// </summary>
    public interface IVersionableAsset
    {
        string Id { get; }

        string Description { get; }

        System.Version Version { get; }

        string GetDisplayName();
    }
}
