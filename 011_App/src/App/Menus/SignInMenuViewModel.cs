/*
 * Drives a sign-in menu page. Its button and description texts depend on whether a Microsoft
 * account email is stored in the update settings, and its menu list is built from the device model
 * and serial number read through the STM32 manager, plus an update item. The command toggles
 * between two actions: with an email stored it clears it (sign-out), otherwise it runs an
 * interactive MSAL login and stores the returned username if it parses as an email address.
 * RefreshSignInText must run after any change to the stored email, because the bound texts are
 * recomputed only there.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using LicensingLib.Services.Interfaces;
using Microsoft.Identity.Client;
using STM32Communications.Extensions;
using STM32Communications.Models.Versions;
using STM32Communications.STM32.Interfaces;
using System;
using System.Collections.Generic;
using UpdateLib.Services.Appcast.Interfaces;

namespace App.Menus;

public sealed class SignInMenuViewModel : AbstractBaseMenuViewModel
{
    private readonly IDialogService _dialogService;
    private readonly ILicensingManager _licensingManager;
    private readonly IUpdateSettings _updateSettings;
    private readonly ISTM32Manager _stm32Manager;

    private readonly IRedirectionService _redirectionService;
    private readonly ILocalDataService _localDataService;

    private DelegateCommand _signInWithMicrosoftCommand;

    public DelegateCommand SignInWithMicrosoftCommand { get => _signInWithMicrosoftCommand; set => _signInWithMicrosoftCommand = value; }

    private string _signInButtonText = ResourceStrings.GetText101();
    private string _signInDescrText = ResourceStrings.GetText098();

    /// <summary>
    /// The setters notify only when the value actually changes, so repeated refreshes in the same
    /// sign-in state raise no property-changed events.
    /// </summary>
    public string SignInButtonText { get => _signInButtonText; set { if (_signInButtonText != value) { _signInButtonText = value; OnPropertyChanged(nameof(SignInButtonText)); } } }
    public string SignInDescrText { get => _signInDescrText; set { if (_signInDescrText != value) { _signInDescrText = value; OnPropertyChanged(nameof(SignInDescrText)); } } }
    public SignInMenuViewModel(ISTM32Manager STM32Manager, IUpdateSettings updateSettings, INavigationService navigationService, IDialogService dialogService, ILicensingManager licensingManager,
        IRedirectionService redirectionService, ILocalDataService localDataService) : base(navigationService)
    {
        _stm32Manager = STM32Manager;
        _dialogService = dialogService;
        _licensingManager = licensingManager;
        _updateSettings = updateSettings;
        _redirectionService = redirectionService;
        _localDataService = localDataService;
        SignInWithMicrosoftCommand = new DelegateCommand(OnSignInClicked);
        RefreshSignInText();
        // Not awaited, so construction returns before the device queries finish and the menu items
        // are set later, when BuildMenuItemsAsync completes.
        LoadMenuItemsAsync();
    }

    public void RefreshSignInText()
    {
        // A null or empty stored email counts as signed out. Any other value shows the sign-out
        // label and a description made of a prefix text, a space and the email.
        SignInButtonText = string.IsNullOrEmpty(_updateSettings.GetSettingsService().MicrosoftAccountEmail) ? ResourceStrings.GetText101() : CommonLib.Resources.strings.Signout;
        SignInDescrText = string.IsNullOrEmpty(_updateSettings.GetSettingsService().MicrosoftAccountEmail) ? ResourceStrings.GetText098() : ResourceStrings.GetText095() + " " + _updateSettings.GetSettingsService().MicrosoftAccountEmail;
    }

    public async System.Threading.Tasks.Task LoadMenuItemsAsync()
    {
        SetItems(await BuildMenuItemsAsync());
    }

    private async System.Threading.Tasks.Task<List<PlaceholderMenuItem2>> BuildMenuItemsAsync()
    {
        VersionInfoModel stmVersion = await _stm32Manager.GetSTMVersionInfoAsync();
        string trimmedModelNumber = stmVersion.ToModelName();
        string stmSerialNumber = await _stm32Manager.GetStmSerialNumberInfoAsync();

        Zaltaria.NLogger.NLogger.Info($"Fetching Device info STM Serial[{trimmedModelNumber}] STM Version[{stmVersion?.ToVersion()}] STM SN[{stmSerialNumber}]");

        List<PlaceholderMenuItem2> MenuItems =
        [
            new(ResourceStrings.GetText002()),

            new(string.IsNullOrEmpty(trimmedModelNumber) ? ResourceStrings.GetText004() : string.Format(ResourceStrings.GetText003(), trimmedModelNumber)),
            new(string.IsNullOrEmpty(stmSerialNumber) ? ResourceStrings.GetText007() : string.Format(ResourceStrings.GetText006(), stmSerialNumber)),
            new UpdateInstallItem(ResourceStrings.GetText005(), _redirectionService, _localDataService, _dialogService)
        ];

        return MenuItems;
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
    }
    /// <summary>
    /// Exceptions not caught inside SignInInteractiveAsync leave this async void handler with no
    /// task to observe them.
    /// </summary>
    private async void OnSignInClicked(object obj)
    {
        await SignInInteractiveAsync();
    }
    private void RunLicenseCheck() => _licensingManager.DoLicenseCheck(false);
    private async System.Threading.Tasks.Task SignInInteractiveAsync()
    {
        // The license check is started on the thread pool and not awaited, on both the sign-out
        // and sign-in paths, so its outcome is not seen here.
        _ = System.Threading.Tasks.Task.Run(RunLicenseCheck);

        // A stored email makes the button act as sign-out: it clears the email, informs the user
        // and refreshes the texts without contacting MSAL.
        if (!string.IsNullOrEmpty(_updateSettings.GetSettingsService().MicrosoftAccountEmail))
        {
            _updateSettings.GetSettingsService().MicrosoftAccountEmail = string.Empty;
            _dialogService.ShowGenericMessageBox(ResourceStrings.GetText097());
            RefreshSignInText();
            return;
        }

        var pca = PublicClientApplicationBuilder.Create("YOUR_CLIENT_ID")
            .WithRedirectUri("msal{YOUR_CLIENT_ID}://auth")
            .WithAuthority(AzureCloudInstance.AzurePublic, "common", true)
            .Build();

        var scopes = new[] { "User.Read" };

        try
        {
            var authResult = await pca.AcquireTokenInteractive(scopes).ExecuteAsync();

            // A username that does not parse as an address is turned into a FormatException, so it
            // reaches the same error dialog as MSAL failures and nothing is stored.
            if (IsValidEmail(authResult.Account.Username))
            {
                _updateSettings.GetSettingsService().MicrosoftAccountEmail = authResult.Account.Username;
            }
            else
            {
                throw new FormatException(ResourceStrings.GetText100());
            }

            RefreshSignInText();
        }
        catch (Exception ex) when (ex is FormatException || ex is MsalException)
        {
            _dialogService.ShowGenericMessageBox($"{ResourceStrings.GetText099()} {ex.Message}");
        }
    }

    private static bool IsValidEmail(string email)
    {
        try
        {
            System.Net.Mail.MailAddress addr = new(email);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
