/*
 * A view model that shows a list of voices for the user to preview and install. On navigation it
 * reads the installed voice and a list of voices from the parameters, sorts the voices by name and
 * shows them as items. Changing the selection stops any playing sample and schedules the new one
 * after a delay. Installing first checks the network, then opens the install dialog with both
 * voices. If that dialog returns true, this dialog closes with a result message. Otherwise a
 * message naming the voice is shown.
 */
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using System.ComponentModel;
using System.Linq;
using UpdateLib.Models.Acapela;
using UpdateLib.Services.Interfaces;

namespace App.Menus
{
    /// <summary>
    /// ViewModel for voice selection dialog.
    /// </summary>
    public sealed class VoiceListMenuViewModel : AbstractBaseMenuViewModel
    {
        private readonly IBlobStorage voiceService;
        private readonly IDialogService dialogService;
        private readonly INetworkingService networkingService;
        /// <summary>
        /// Stays null when the navigation parameters have no entry for it; GetResultMessage picks
        /// its text from whether this is null.
        /// </summary>
        private InstalledVoice? installedVoice;
        
        public VoiceListMenuViewModel(
            INetworkingService networkingService,
            IBlobStorage voiceService,
            IDialogService dialogService, INavigationService navigationService) : base(navigationService)
        {
            this.voiceService = voiceService;
            this.dialogService = dialogService;
            this.networkingService = networkingService;
            this.PropertyChanged += HandlePropertyChanged;
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // With no parameters the list and installedVoice are left as they were.
            if (navigationContext.NavigationParameters == null) { return; }
            navigationContext.NavigationParameters.TryGetValue(
                StringResources.GetString(-611975583),
                out installedVoice);
            navigationContext.NavigationParameters.TryGetValue(
                StringResources.GetString(-611975594),
                out System.Collections.Generic.IEnumerable<Voice>? voices);
            // A missing list gives an empty menu; voices "B" and "A" are listed as A, B.
            var items = voices?.OrderBy(
                voice => voice.Name).Select(voice => new VoiceMenuItemViewModel(voice)).ToList()
                ?? new System.Collections.Generic.List<VoiceMenuItemViewModel>();
            SetItems(items);
        }
        public System.Threading.Tasks.Task StopSampleAsync() => voiceService.StopAsync();
        public void InstallSelectedVoice()
        {
            voiceService.StopAsync();
            // CheckConnection runs first, so with no connection, or a declined metered prompt, no
            // dialog opens even when an item is selected.
            if (CheckConnection() &&
                SelectedItem is VoiceMenuItemViewModel selectedItem)
            {
                // The install dialog receives both the installed voice, possibly null, and the
                // chosen voice; its bool result decides which branch runs.
                if (dialogService.ShowDialog(
                    typeof(VoiceInstallDialogViewModel),
                    ResourceStrings.GetText116(),
                    new NavigationParameters { 
                        { 
                            StringResources.GetString(-611975550), 
                            installedVoice 
                        },
                        {
                            StringResources.GetString(-611975513),
                            selectedItem.Voice
                        }
                    }))
                {
                    // On true this dialog closes with the result message and a true result.
                    dialogService.CloseDialog(GetResultMessage(), true);
                    return;
                }
                // When the install dialog returns false, the message is formatted with the chosen
                // voice's name.
                dialogService.ShowGenericMessageBox(string.Format(
                    ResourceStrings.GetText117(),
                    selectedItem.Voice.Name));
            }
        }
        /// <summary>
        /// Plays sample voice file for currently selected item in voice list.
        /// </summary>
        public async void PlaySampleAsync()
        {
            if (SelectedItem is VoiceMenuItemViewModel item)
            {
                await voiceService.StopAsync();
                // Any playing sample is stopped before this check, so an empty or whitespace URL
                // leaves nothing playing and shows a message instead.
                if (string.IsNullOrWhiteSpace(item.SampleUrl))
                {
                    dialogService.ShowGenericMessageBox(
                        ResourceStrings.GetText090());
                    return;
                }
                await voiceService.PlayAsync(item.SampleUrl, default);
            }
        }
        public override void GoBack(RegionType regionType =
            RegionType.Dialog) 
        {
            // Whatever region is requested, navigation always goes back in the dialog region
            // after stopping the sample.
            voiceService.StopAsync();
            base.GoBack(RegionType.Dialog);
        }
        private void HandlePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only the property change whose name matches this resource string restarts the
            // sample; other property changes are ignored.
            if (e.PropertyName != StringResources.GetString(-611975611))
                return;
            if (SelectedItem is not VoiceMenuItemViewModel item)
                return;
            voiceService.StopAsync();
            // The previous sample is stopped, then the new item's sample is played after a delay
            // argument of 5000, in units set by PlayAfterDelayAsync.
            voiceService.PlayAfterDelayAsync(item.SampleUrl, 5000);
        }
        private bool CheckConnection()
        {
            if (!networkingService.IsConnectedToInternet())
            {
                dialogService.ShowGenericMessageBox(
                    ResourceStrings.GetText026());
                return false;
            }
            // With a connection, an unrestricted network returns true without asking; otherwise
            // the result is the user's answer to the yes/no prompt.
            return networkingService.IsConnectionUnrestricted()
                || dialogService.ShowYesNoDialog(
                ResourceStrings.GetText115(),
                ResourceStrings.GetText030());
        }
        private string GetResultMessage()
        {
            return installedVoice == null
                ? ResourceStrings.GetText011()
                : ResourceStrings.GetText088();
        }
    }
}
