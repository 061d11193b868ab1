/*
 * Presents one content provider as a checkable menu entry whose checked state mirrors whether the
 * provider is active. Selecting the entry or its checkbox runs ToggleLogin. Depending on the
 * provider's login status, that toggles a free provider in favorites, starts an OAuth2 login
 * behind a please-wait dialog, opens the login page with this item as a parameter, or asks for
 * logout confirmation. Messages raised by the content service are kept so that a failed OAuth2
 * login can show the service's own text.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CommonLib.Utils;
using CommonLib.Models;
using CommonLib.ViewModels;
using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using FileManagerLib.Services.Interface;
using CommonLib.Helpers;

namespace App.Bookshelf
{
    /// <summary>
    ///     This class implements the checkable menu item which represents configuration of a source in the menu popup,
    ///     selected from the list of all sources.
    /// </summary>
    public sealed class LoginMenuItem : CheckableMenuItemViewModel
    {
        private readonly FileManagerLib.Services.Interface.IFileManagerDialogService dialogService;
        private readonly IContentService contentService;

        /// <summary>
        /// Holds the latest message from the content service's MessageReceived event. It is cleared
        /// at the start of each OAuth2 attempt and after being shown, so only a message from the
        /// current attempt reaches the user.
        /// </summary>
        private Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Message lastMessage;

        /// <summary>
        /// Provider is assigned first because Title and IsProviderActive read it.
        /// </summary>
        public LoginMenuItem(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider provider, CommonLib.Services.Interfaces.INavigationService navigationService, FileManagerLib.Services.Interface.IFileManagerDialogService dialogService, IContentService contentService)
        {
            Provider = provider;
            this.navigationService = navigationService;
            this.dialogService = dialogService;
            this.contentService = contentService;
            Title = new CommonLib.Models.ReadableString(Provider.Name);

            // The initial check state comes from the provider's current status. For an inactive
            // provider, IsItemChecked is not set here.
            if (IsProviderActive())
                IsItemChecked = true;

            // The checkbox command and TriggerItem both end in ToggleLogin, so either path runs
            // the same logic.
            CheckboxCommand = new CommonLib.Utils.DelegateCommand(OnCheckboxCommand, null);
            // l'abonne au message
            this.contentService.MessageReceived += OnMessageReceived;
        }
        public CommonLib.Utils.DelegateCommand CancelCommand { get; init; }

        public readonly Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider Provider;
        private readonly CommonLib.Services.Interfaces.INavigationService navigationService;

        /// <summary>
        ///     Called when selecting this menu item from the popup
        /// </summary>
        public override void TriggerItem()
        {
            ToggleLogin();
        }

        /// <summary>
        ///     Triggers when the configuration check/uncheck is valiated
        /// </summary>
        private void ToggleLogin()
        {
            //Tag the current checked state; we want to be able to restore it if the operation failed
            var wasActive = IsProviderActive();
            // wasActive is read before anything changes. When offline, the check state is put back
            // to it, so the item keeps showing the provider's real state.
            if (!PlaceholderViewModel.IsInternetAvailable())
            {
                dialogService.ShowGenericMessageBox(CommonLib.Resources.strings.CheckInternetAccess);
                IsItemChecked = wasActive;
                return;
            }

            // Si il est cocher, il faut faire le login ou redemander login
            if (!wasActive)
            {

                // soit c'est une source pas loginstatus
                if (Provider.LoginStatus == Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.LoginStatus.NA)
                {
                    // Free providers (status NA) need no login. Being active only means being in
                    // favorites, which matches IsProviderActive.
                    contentService.AddFreeProviderToFavorites(Provider.Id);

                    IsItemChecked = true;
                }
                else if (Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Category.IsOAuth2Login(Provider?.Root?.FirstOrDefault()))
                {
                    //login OAuth2: ouvrir dialog web
                    dialogService.ShowPleaseWaitDialog(UiStrings.chb(), LoginWithOAuth2Async);
                }
                else
                {
                    // on ouvre la page de login avec le provider
                    navigationService.NavigateTo(typeof(LoginViewModel), new CommonLib.Models.NavigationParameters { { StringDecoder.bfz(21317251), this } }, null, CommonLib.Models.NavigationType.NEW, CommonLib.Models.Navigations.Regions.RegionType.Main);
                }
            }
            else
            {
                // Il va devoir demande confirmation avant d'etre decoche
                if (Provider.LoginStatus == Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.LoginStatus.NA)
                {
                    contentService.RemoveFreeProviderFromFavorites(Provider.Id);

                    IsItemChecked = false;
                }
                else
                {
                    // On demande une confirmation
                    var confirmationText = string.Format(UiStrings.cfe(), Provider.Name);
                    // The checked state is not changed here. ConfirmLogout unchecks the item and
                    // CancelLogout rechecks it, depending on the answer.
                    dialogService.ShowYesNoDialog(confirmationText, UiStrings.cff(), ConfirmLogout, CancelLogout, MessageBoxImage.None, MessageBoxResult.Yes);
                }
            }
        }
        /// <summary>
        /// Run by the please-wait dialog. Ok checks the item and marks the provider OK, while
        /// Cancel and Error uncheck it; any other state leaves the check state as it was. Only the
        /// login-failed exception is caught, so other exceptions leave this method.
        /// </summary>
        private async Task LoginWithOAuth2Async()
        {
            try
            {
                // Cleared first so that a message left over from an earlier attempt is not shown
                // for this one.
                lastMessage = null;
                ContentState state = await contentService.GetProviderStateAsync(Provider);
                switch (state)
                {
                    case ContentState.Ok:


                        NLogger.Debug(String.Concat(StringDecoder.bfz(21331510), Provider.Name));
                        IsItemChecked = true;
                        Provider.LoginStatus = Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.LoginStatus.OK;
                        break;
                    case ContentState.Cancel:

                        NLogger.Warn(String.Concat(StringDecoder.bfz(21331831), Provider.Name));
                        IsItemChecked = false;
                        break;
                    case ContentState.Error:

                        NLogger.Error(String.Concat(StringDecoder.bfz(21331745), Provider.Name));
                        IsItemChecked = false;
                        break;
                }
            }
            catch (DolphinLoginFailedException exception)
            {
                // Prefers the service's own message text when one arrived during the attempt, and
                // otherwise shows a generic failure string. Both paths uncheck the item.
                if (lastMessage != null)
                {
                    NLogger.Error($"{lastMessage.Type}{StringDecoder.bfz(21331871)}{lastMessage.Msg}");
                    dialogService.ShowGenericMessageBox(lastMessage.Msg);
                    lastMessage = null;
                }
                else
                {
                    NLogger.Error(StringDecoder.bfz(21316949), exception);
                    dialogService.ShowGenericMessageBox(UiStrings.cfc());
                }
                IsItemChecked = false;
            }
        }
        /// <summary>
        /// Status NA gives true only when the provider is in favorites. OK or OKOAuth2 give true,
        /// and NODATA, as set by ConfirmLogout, gives false.
        /// </summary>
        private bool IsProviderActive()
        {
            if (Provider.LoginStatus == Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.LoginStatus.NA &&
                contentService.IsFreeProviderInFavorites(Provider.Id))
                return true;

            return Provider.LoginStatus == Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.LoginStatus.OK ||
                   Provider.LoginStatus == Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.LoginStatus.OKOAuth2;
        }

        /// <summary>
        ///     Needed for the DelegateCommand
        /// </summary>
        /// <param name="argument"></param>
        private void OnCheckboxCommand(object argument)
        {
            ToggleLogin();
        }

        /// <summary>
        ///     On se subscribe avec delegue pour chope le message
        /// </summary>
        /// <param name="sender">objet l'appelant</param>
        /// <param name="message">le message</param>
        private void OnMessageReceived(object sender, Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Message message)
        {
            // Only the latest message is kept; a new one overwrites any earlier one.
            lastMessage = message;
        }

        private void ConfirmLogout()
        {
            Zaltaria.NLogger.NLogger.Info(String.Concat(StringDecoder.bfz(21331844), Provider.Name, StringDecoder.bfz(21331897)));
            contentService.Logout(Provider.Id);
            // NODATA makes IsProviderActive return false, so the next toggle takes the login
            // branch again.
            Provider.LoginStatus = Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums.LoginStatus.NODATA;
            IsItemChecked = false;
        }

        private void CancelLogout()
        {
            // The user declined logout, so the item returns to checked to match the still-active
            // provider.
            IsItemChecked = true;
        }
    }
}
