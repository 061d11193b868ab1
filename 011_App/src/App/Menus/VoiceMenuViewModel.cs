/*
 * Drives a menu of installed Acapela voices, listing them under an informational header and adding
 * a placeholder entry while fewer than four are installed. Activating an item first checks
 * internet access and whether Acapela is up to date, then opens a voice selection dialog that
 * receives the selected installed voice, or null for other items. Removal goes through a yes/no
 * prompt and then a please-wait dialog that runs the removal, stopping NVDA around it when NVDA is
 * running. After a successful install or removal the items are rebuilt and focus returns to the
 * first entry.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using UpdateLib.Services.Assets.Acapela.Interfaces;
using UpdateLib.Services.Assets.ScreenReader.Interfaces;
using UpdateLib.Services.Interfaces;

namespace App.Menus
{
    public sealed class VoiceMenuViewModel : AbstractBaseMenuViewModel
    {
        private readonly IAcapelaAssetService _acapelaService;
        private readonly IDialogService _dialogService;
        private readonly IScreenReaderService _screenReaderService;
        private readonly INetworkingService _networkingService;
        public VoiceMenuViewModel(
            INetworkingService networkingService,
            IAcapelaAssetService acapelaService,
            IScreenReaderService screenReaderService,
            IDialogService dialogService,
            INavigationService navigationService) : base(navigationService)
        {
            _acapelaService = acapelaService;
            _dialogService = dialogService;
            _screenReaderService = screenReaderService;
            _networkingService = networkingService;
        }

        public void PromptRemoveVoice()
        {
            _dialogService.ShowYesNoDialog(
                ResourceStrings.GetText043(),
                ResourceStrings.GetText042(),
                RemoveSelectedVoice,
                null,
                MessageBoxImage.None,
                MessageBoxResult.Yes);
        }
        
        public async void ActivateSelectedItemAsync()
        {
            // The informational header and a failed check both end here, and the check shows its
            // own message before it returns false.
            if (SelectedItem is InformationalMenuItemViewModel || !await CheckAcapelaUpdateAsync()) return;

            // A placeholder selection yields null here, which picks the GetText011 title over
            // GetText088 and passes null to the selection dialog.
            var upgradeVoice = (SelectedItem as InstalledVoiceMenuItem)?.InstalledVoice;
            var titleBarText = upgradeVoice == null
                ? ResourceStrings.GetText011()
                : ResourceStrings.GetText088();

            var selectedToInstall = _dialogService.ShowNavigationAwareDialog<VoiceSelectionViewModel>(
                titleBarText, new NavigationParameters { { StringResources.GetString(-611975583), upgradeVoice } },
                SizeToContent.Manual, WindowStartupLocation.CenterOwner, false, false);

            // The list is rebuilt only when the dialog returns true; otherwise the current items
            // and focus stay as they are.
            if (selectedToInstall)
            {
                RefreshItems(new MenuListFocus(0, true));
            }
        }

        /// <summary>
        /// Builds every item anew from the voices currently installed, so no item object survives a
        /// refresh.
        /// </summary>
        public void RefreshItems(MenuListFocus? focus)
        {
            SetItems(BuildMenuItems(), focus);
        }

        private void RemoveSelectedVoice()
        {
            // Only installed voices can be removed; confirming with any other item selected does
            // nothing.
            if (!(SelectedItem is InstalledVoiceMenuItem selectedVoice)) return;

            var removed = _dialogService.ShowPleaseWaitDialog(
                string.Format(ResourceStrings.GetText044(), selectedVoice.InstalledVoice.Name), 
                RemoveVoiceAsync);

            // A false result, including one caused by NVDA failing to stop, shows the failure
            // message and leaves the list unchanged.
            if (!removed)
            {
                _dialogService.ShowGenericMessageBox(
                    string.Format(ResourceStrings.GetText045(), selectedVoice.InstalledVoice.Name));
                return;
            }

            RefreshItems(new MenuListFocus(0, true));
        }

        private async Task<bool> RemoveVoiceAsync()
        {
            // The selection is read only after this two second wait, so the voice removed is
            // whichever item is selected once the wait ends.
            await Task.Delay(2000);

            var selectedItem = SelectedItem as InstalledVoiceMenuItem;
            if (selectedItem == null) return false;

            var removed = false;
            // With NVDA running, the voice is removed only if NVDA stops within 15 seconds, and
            // NVDA is then restarted; if it does not stop, nothing is removed, NVDA is not
            // restarted and false is returned.
            if (_screenReaderService.IsNvdaRunning())
            {
                var stopResult = await _screenReaderService.StopNvdaAsync(new CancellationTokenSource(15000).Token);
                if (stopResult)
                {
                    removed = _acapelaService.RemoveVoice(selectedItem.InstalledVoice);
                    _screenReaderService.StartNvda();
                }
            }
            else
            {
                removed = _acapelaService.RemoveVoice(selectedItem.InstalledVoice);
            }
                
            return removed;
        }

        private async Task<bool> CheckAcapelaUpdateAsync()
        {
            // Connectivity is checked before the update query, so an offline user sees only the
            // connection message.
            if (!_networkingService.IsConnectedToInternet())
            {
                _dialogService.ShowGenericMessageBox(ResourceStrings.GetText026());
                return false;
            }

            if (!await _acapelaService.IsAcapelaUpToDateAsync())
            {
                _dialogService.ShowGenericMessageBox(ResourceStrings.GetText105());
                return false;
            }

            return true;
        }

        private List<AbstractBaseMenuItemViewModel> BuildMenuItems()
        {
            var menuItems = new List<AbstractBaseMenuItemViewModel>
            {
                new InformationalMenuItemViewModel
                {
                    Title = ResourceStrings.GetText071()
                }
            };

            var voices = _acapelaService.GetInstalledVoices();
            menuItems.AddRange(voices.Select(voice => new InstalledVoiceMenuItem(voice)));

            // Add this only if the user has space for another voice.
            if (voices.Count() < 4)
            {
                menuItems.Add(new PlaceholderMenuItem
                {
                    Title = ResourceStrings.GetText070()
                });
            }
        
            return menuItems;
        }
    }
}
