using System.Globalization;
using UpdateLib.Models.Acapela;
using UpdateLib.Models.Builds.Nvda;
using UpdateLib.Services.Assets.Acapela.Interfaces;
using UpdateLib.Services.Interfaces;
using Zaltaria.NLogger;

namespace UpdateLib.Services.Assets.Acapela
{
    /// <summary>
    /// The voices: installed ones are the folders of the voices folder, those on offer the
    /// appcast's voice assets.
    /// </summary>
    internal sealed class AcapelaAssetService : IAcapelaAssetService, IAcapelaAddonService
    {
        private readonly AppcastReader _appcastReader;
        private readonly InstalledAssetStore _store;
        private readonly IUpdateService _updateService;

        public AcapelaAssetService(AppcastReader appcastReader, InstalledAssetStore store, IUpdateService updateService)
        {
            _appcastReader = appcastReader;
            _store = store;
            _updateService = updateService;
        }

        public IEnumerable<InstalledVoice> GetInstalledVoices() =>
            Directory.Exists(InstalledAssetStore.VoicesFolder)
                ? Directory.GetDirectories(InstalledAssetStore.VoicesFolder).Order().Select(folder => new InstalledVoice { Name = Path.GetFileName(folder), Folder = folder }).ToList()
                : [];

        public async Task<IEnumerable<SupportedLanguage>> GetSupportedLanguagesAsync() =>
            ((await _appcastReader.GetAppcastAsync())?.Assets ?? [])
                .OfType<Voice>()
                .GroupBy(voice => voice.Language)
                .Select(voices => new SupportedLanguage { CultureInfo = CultureInfo.GetCultureInfo(voices.Key), Voices = voices.ToList() })
                .ToList();

        public async Task<bool> IsAcapelaUpToDateAsync() =>
            !(await _updateService.CheckForUpdatesAsync(false)).Any(asset => asset is NvdaAddOnBuild);

        public bool RemoveVoice(InstalledVoice voice)
        {
            try
            {
                Directory.Delete(voice.Folder, true);
                _store.RemoveVoice(voice.Name);
                return true;
            }
            catch (Exception ex)
            {
                NLogger.Error($"The voice {voice.Name} was not removed", ex);
                return false;
            }
        }
    }
}
