using System.Text.Json;
using UpdateLib.Models.Acapela;
using UpdateLib.Services.Appcast.Interfaces;
using Zaltaria.NLogger;
using AppcastDocument = UpdateLib.Models.Appcast.Appcast;
using Redirect = UpdateLib.Models.Appcast.Redirect;

namespace UpdateLib.Services
{
    /// <summary>
    /// Reads the appcast at Settings.AppcastUrl: a JSON document of assets, each with a "type"
    /// (msi, firmware, nvda, nvdaAddOn, voice), and the installer's redirect. Relative addresses
    /// are resolved against the appcast's.
    /// </summary>
    internal sealed class AppcastReader : IRedirectionService
    {
        public static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web) { AllowOutOfOrderMetadataProperties = true };

        private static readonly HttpClient Client = new() { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>
        /// The appcast, or null when it can't be read.
        /// </summary>
        public async Task<AppcastDocument> GetAppcastAsync()
        {
            string url = Properties.Settings.Default.AppcastUrl;
            try
            {
                AppcastDocument appcast = JsonSerializer.Deserialize<AppcastDocument>(await Client.GetStringAsync(url), JsonOptions);
                Uri baseUri = new(url);
                foreach (var asset in appcast.Assets)
                {
                    asset.Url = Resolve(baseUri, asset.Url);
                    asset.ReleaseNotes = Resolve(baseUri, asset.ReleaseNotes);
                    if (asset is Voice voice)
                    {
                        voice.SampleUrl = Resolve(baseUri, voice.SampleUrl);
                    }
                }
                if (appcast.Redirect != null)
                {
                    appcast.Redirect.Url = Resolve(baseUri, appcast.Redirect.Url);
                }
                return appcast;
            }
            catch (Exception ex)
            {
                NLogger.Warn($"The appcast {url} can't be read: {ex.Message}");
                return null;
            }
        }

        public async Task<Redirect> GetRedirectAsync() => (await GetAppcastAsync())?.Redirect;

        private static string Resolve(Uri baseUri, string url) =>
            string.IsNullOrEmpty(url) ? url : new Uri(baseUri, url).ToString();
    }
}
