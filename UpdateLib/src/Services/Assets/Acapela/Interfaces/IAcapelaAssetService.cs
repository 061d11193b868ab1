using UpdateLib.Models.Acapela;

namespace UpdateLib.Services.Assets.Acapela.Interfaces
{
    public interface IAcapelaAssetService
    {
        IEnumerable<InstalledVoice> GetInstalledVoices();

        /// <summary>
        /// The appcast's voices by language; none when the feed can't be read.
        /// </summary>
        Task<IEnumerable<SupportedLanguage>> GetSupportedLanguagesAsync();

        /// <summary>
        /// False while the appcast offers a newer Acapela add-on than the one installed.
        /// </summary>
        Task<bool> IsAcapelaUpToDateAsync();

        bool RemoveVoice(InstalledVoice voice);
    }
}
