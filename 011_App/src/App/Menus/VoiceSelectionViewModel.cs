/*
 * Lists supported languages as menu items when the voice dialog is navigated to, passing each item
 * the installed voice taken from the navigation parameters. Confirm closes the dialog with a
 * result text that depends on whether an installed voice was given.
 */
using System.Linq;
using CommonLib.Extensions;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using UpdateLib.Models.Acapela;
using UpdateLib.Services.Assets.Acapela.Interfaces;

namespace App.Menus;

/// <summary>
/// A menu managing the download of voice in control center.
/// </summary>
public sealed class VoiceSelectionViewModel : AbstractBaseMenuViewModel
{
    private readonly IAcapelaAssetService _assetService;
    private readonly IDialogService _dialogService;
    private InstalledVoice? _installedVoice;

    /// <summary>
    /// Constructor for <see cref="VoiceSelectionViewModel"/>
    /// </summary>
    public VoiceSelectionViewModel(IAcapelaAssetService assetService, IDialogService dialogService, INavigationService navigationService) : base(navigationService)
    {
        _assetService = assetService;
        _dialogService = dialogService;
    }

    /// <inheritdoc />
    public override async void OnNavigatedTo(NavigationContext navigationContext)
    {
        if (navigationContext.NavigationParameters is not null)
        {
            // A missing key leaves _installedVoice null, which Confirm treats as no voice
            // installed.
            _ = navigationContext.NavigationParameters.TryGetValue(StringResources.GetString(-611975583), out _installedVoice);
        }

        var languages = await _assetService.GetSupportedLanguagesAsync();
        SetItems(languages.Select(CreateLanguageItem));
    }

    /// <summary>
    /// Permform closing of the download voice dialog.
    /// </summary>
    public void Confirm()
    {
        var result = _installedVoice is null ? ResourceStrings.GetText011() : ResourceStrings.GetText088();
        _dialogService.CloseDialog(result);
    }

    private VoiceMenuItemViewModel2 CreateLanguageItem(SupportedLanguage language)
    {
        // Each language item gets the same installed voice and navigation service.
        return new VoiceMenuItemViewModel2(language, _installedVoice, _navigationService);
    }
}
