/*
 * Menu entry that opens the audio or the publication library: its title comes from the library
 * type, and triggering it navigates to the matching provider list without parameters.
 */
using App.Bookshelf;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using CommonLib.Models.Navigations.Regions;
using CommonLib.ViewModels;

public sealed class LibraryMenuItemViewModel : AbstractBaseMenuItemViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IDolphinBookshelfService _bookshelfService;
    private readonly ContentLibraryType _contentLibraryType;

    public LibraryMenuItemViewModel(ContentLibraryType contentLibraryType, INavigationService navigationService, IDolphinBookshelfService bookshelfService) : base()
    {
        _contentLibraryType = contentLibraryType;
        _navigationService = navigationService;
        _bookshelfService = bookshelfService;
        // Any type other than Audio gets the publication title.
        Title = new ReadableString(_contentLibraryType == ContentLibraryType.Audio ? UiStrings.Menu_Category_Audio_Title : UiStrings.Menu_Category_Publication_Title);
    }

    public override void TriggerItem()
    {
        // The two checks are independent; a type that is neither Audio nor Publication navigates
        // nowhere, though it shows the publication title.
        if (_contentLibraryType == ContentLibraryType.Audio)
        {
            _navigationService.NavigateTo(typeof(ProviderListViewModel), null);
        }

        if (_contentLibraryType == ContentLibraryType.Publication)
        {
            _navigationService.NavigateTo(typeof(ContentProviderListViewModel), null);
        }
    }
}
