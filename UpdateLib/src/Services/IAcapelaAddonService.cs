using UpdateLib.Models.Acapela;

namespace UpdateLib.Services
{
    /// <summary>
    /// The Acapela add-on's voices, as the voice install dialog removes a replaced one.
    /// </summary>
    public interface IAcapelaAddonService
    {
        bool RemoveVoice(InstalledVoice voice);
    }
}
