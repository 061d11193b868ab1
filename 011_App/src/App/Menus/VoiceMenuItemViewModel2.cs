/*
 * Menu item titled with a supported language's display name that, when triggered, opens the voice
 * list as a new navigation in the dialog region, passing the selected installed voice (if any) and
 * the language's voices as parameters.
 */
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using UpdateLib.Models.Acapela;

namespace App.Menus
{
    /// <summary>
    /// ViewModel for a menu item that opens the voice list of a <see cref="SupportedLanguage"/>.
    /// </summary>
    /// <seealso cref="AbstractBaseMenuItemViewModel" />
    public sealed class VoiceMenuItemViewModel2 : AbstractBaseMenuItemViewModel
    {
        private readonly SupportedLanguage _supportedLanguage;
        /// <summary>
        /// Null when no voice of this language is selected; the null is still passed on as a
        /// navigation parameter.
        /// </summary>
        private readonly InstalledVoice? _selectedVoice;
        private readonly INavigationService _navigationService;

        public VoiceMenuItemViewModel2(
            SupportedLanguage supportedLanguage,
            InstalledVoice? maybeSelectedVoice,
            INavigationService navigationService)
        {
            _supportedLanguage = supportedLanguage;
            _selectedVoice = maybeSelectedVoice;
            _navigationService = navigationService;
            Title = supportedLanguage.CultureInfo.DisplayName;
        }
        /// <inheritdoc />
        public override void TriggerItem()
        {
            NavigationParameters parameters = new NavigationParameters();
            // Parameter keys come from numbered string resource lookups, so the code reading these
            // parameters needs the same keys to find the selected voice and the voice collection.
            parameters.Add(StringResources.GetString(-611975583), _selectedVoice);
            parameters.Add(StringResources.GetString(-611975594), _supportedLanguage.Voices);
            _navigationService.NavigateTo(typeof(VoiceListMenuViewModel),
                parameters, null, NavigationType.NEW, RegionType.Dialog);
        }
    }
}
