/*
 * Provides a menu entry whose title comes from a string resource and which, when triggered,
 * navigates the reader zone to the braille document menu view model.
 */
using App.Shell;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;

/// <summary>Menu item to navigate to the braille document menu.</summary>
public sealed class NavigationMenuItemViewModel2 : AbstractBaseMenuItemViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IBrailleDocumentRepository2 _brailleDocumentRepository;

    public NavigationMenuItemViewModel2(INavigationService navigationService, IBrailleDocumentRepository2 brailleDocumentRepository)
    {
        _navigationService = navigationService;
        _brailleDocumentRepository = brailleDocumentRepository;

        Title = new ReadableString(StringResources.ResourceString30());
    }

    /// <summary>
    /// No parameters are passed, and the navigation type is the same one ExistingInstanceManager
    /// uses when it opens a file sent from another instance.
    /// </summary>
    public override void TriggerItem() => _navigationService.NavigateTo(typeof(BrailleDocumentMenuViewModel), null, null,
            NavigationType.OpenFileFromExistingInstance, CommonLib.Models.Navigations.Regions.RegionType.ReaderZone);
}
