/*
 * Downloads and launches an installer when this menu item is triggered. TriggerItem asks
 * GetInstallerPathAsync for a source URL: a default under SecretsManager.BNWindowsRelease, or a
 * redirect URL if one is valid and reachable. If that source responds, the installer is downloaded
 * into the local data folder and started from there. Otherwise the copy already in that folder is
 * started as it is.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UpdateLib.Helpers;
using UpdateLib.Helpers.SecretsHelpers;
using UpdateLib.Models.Appcast;
using UpdateLib.Services.Appcast.Interfaces;

namespace App.Menus
{
    internal sealed class UpdateInstallItem : PlaceholderMenuItem2
    {
        private readonly IRedirectionService redirectionService;
        private readonly ILocalDataService localDataService;
        private readonly IDialogService dialogService;
        /// <summary>
        /// One client per menu item, used by every reachability check this item makes.
        /// </summary>
        private readonly HttpClient httpClient;

        public UpdateInstallItem(string name,
            IRedirectionService redirectionService,
            ILocalDataService localDataService,
            IDialogService dialogService) : base(name)
        {
            this.redirectionService = redirectionService;
            this.localDataService = localDataService;
            this.dialogService = dialogService;
            httpClient = new HttpClient();
        }

        public override async void TriggerItem()
        {
            // The returned source has already been probed when it came from a redirect, but the
            // default source has not, so it is checked again below.
            var installerPath = await GetInstallerPathAsync();
            if (await IsUrlAvailableAsync(installerPath))
            {
                await FileDownloadHelper.DownloadFileAsync(installerPath, GetLocalInstallerPath());
                installerPath = GetLocalInstallerPath();
            }
            else
            {
                // With no reachable source, this falls back to whatever file already sits at the
                // local path, with no check that it exists; a missing file surfaces as a
                // Process.Start failure.
                installerPath = GetLocalInstallerPath();
            }
            try
            {
                // Shell execution lets the operating system pick how to open the installer file
                // instead of requiring a direct executable launch.
                Process.Start(new ProcessStartInfo
                {
                    FileName = installerPath,
                    UseShellExecute = true
                });
            }
            catch (Exception ex2)
            {
                NLogger.Error(StringResources.GetString(-611975808) + installerPath, ex2, StringResources.GetString(-611975674));
                dialogService.ShowGenericMessageBox(ResourceStrings.GetText026());
            }
        }

        private async Task<string> GetInstallerPathAsync()
        {
            // The file name joined here is the same resource string GetLocalInstallerPath and
            // TryGetRedirectUrl use, so remote and local names match.
            string installerPath = Path.Combine(SecretsManager.BNWindowsRelease, StringResources.GetString(-611975626));
            Redirect redirect = await redirectionService.GetRedirectAsync();
            string redirectUrl;
            // A redirect is used only if it parses and also answers; either failure keeps the
            // default path.
            if (redirect != null && TryGetRedirectUrl(redirect, out redirectUrl))
            {
                bool result = await IsUrlAvailableAsync(redirectUrl);
                if (result)
                {
                    installerPath = redirectUrl;
                }
            }
            return installerPath;
        }

        private async Task<bool> IsUrlAvailableAsync(string url)
        {
            try
            {
                // A full GET request, not HEAD, so the body is fetched and then disposed.
                HttpResponseMessage response = await httpClient.GetAsync(url);
                using (response)
                {
                    // Any non-2xx status, such as 404, counts as unavailable.
                    return response.IsSuccessStatusCode;
                }
            }
            catch (Exception ex)
            {
                // Network and URI errors are logged and reported as unavailable rather than
                // thrown.
                NLogger.Error(StringResources.GetString(-611975653) + url, ex, StringResources.GetString(-611975674));
            }
            return false;
        }

        private static bool TryGetRedirectUrl(Redirect redirect, out string url)
        {
            url = string.Empty;
            // Relative or malformed redirect URLs are rejected and leave url empty.
            if (redirect == null || !Uri.TryCreate(redirect.Url, UriKind.Absolute, out var result))
            {
                return false;
            }
            string text = result.ToString();
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            // Swaps one resource-string segment in the redirect for the installer file name.
            url = text.Replace(StringResources.GetString(-611975827), StringResources.GetString(-611975626));
            return true;
        }

        private string GetLocalInstallerPath()
        {
            return Path.Combine(localDataService.GetFolderPath(LocalFolderType.DataFolder), StringResources.GetString(-611975626));
        }
    }
}
