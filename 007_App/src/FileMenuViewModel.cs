/*
 * File menu view model that sets its header from a resource string and fills the menu with five
 * items, passing each item the navigation service, document repository, dialog service or settings
 * store it needs.
 */
using App.Shell;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;

public sealed class FileMenuViewModel : FileManagerMenuViewModel
{
    public FileMenuViewModel(
        INavigationService navigationService,
        IFileManagerDialogService dialogService,
        IBrailleDocumentRepository2 documentRepository,
        ISettingsStore settingsStore
    )
        : base(navigationService, dialogService)
    {
        // _fileManagerDialogService is the base-class field. The base constructor has already run, so it is
        // set by this point.
        HeaderTitle = StringResources.ResourceString25();
        // SetItems receives the items in this array's order. Only ImportFileMenuItem gets the
        // dialog service and the settings store.
        SetItems([
            new NavigateToDocumentMenuItem(documentRepository, navigationService),
            new OpenBrailleDocumentMenuItem(navigationService, documentRepository),
            new NavigationMenuItemViewModel2(navigationService, documentRepository),
            new ImportFileMenuItem(_fileManagerDialogService, navigationService, documentRepository, settingsStore),
            new NavigationMenuItemViewModel(navigationService),
        ]);
    }
}
