using System.Text.Json.Serialization;
using UpdateLib.Models.Acapela;
using UpdateLib.Models.Builds.Nvda;

namespace UpdateLib.Models.Builds
{
    /// <summary>
    /// One asset of the appcast: a Windows Installer package unless its "type" names another kind.
    /// Url and ReleaseNotes may be relative to the appcast's address.
    /// </summary>
    [JsonPolymorphic(TypeDiscriminatorPropertyName = "type")]
    [JsonDerivedType(typeof(Build), "msi")]
    [JsonDerivedType(typeof(FirmwareBuild), "firmware")]
    [JsonDerivedType(typeof(NvdaBuild), "nvda")]
    [JsonDerivedType(typeof(NvdaAddOnBuild), "nvdaAddOn")]
    [JsonDerivedType(typeof(Voice), "voice")]
    public class Build : IVersionableAsset
    {
        public string Id { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public System.Version Version { get; set; } = new();

        public string Url { get; set; } = string.Empty;

        public string ReleaseNotes { get; set; }

        public virtual string GetDisplayName() => string.IsNullOrEmpty(Description) ? Id : Description;
    }
}
