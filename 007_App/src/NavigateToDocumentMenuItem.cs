/*
 * Menu item that, when triggered, asks the document repository for a new empty document and opens
 * the braille editor on it through the navigation service. The document is passed as a navigation
 * parameter.
 */
using App.Shell;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;

public sealed class NavigateToDocumentMenuItem : AbstractBaseMenuItemViewModel
{
    private readonly IBrailleDocumentRepository2 _documentRepository;
    private readonly INavigationService _navigationService;

    public NavigateToDocumentMenuItem(
        IBrailleDocumentRepository2 documentRepository,
        INavigationService navigationService
    )
    {
        _documentRepository = documentRepository;
        _navigationService = navigationService;
        // The title text comes from a resource string, wrapped in ReadableString.
        Title = new ReadableString(StringResources.ResourceString27());
    }

    /// <summary>
    /// CreateEmptyDocument's result is passed on unchecked.
    /// </summary>
    public override void TriggerItem()
    {
        var currentDocument = _documentRepository.CreateEmptyDocument();
        // The parameter key is the same loader call that OpenDocumentMenuItem uses, so the editor
        // receives a new document and an opened one under one key.
        _navigationService.NavigateTo(
            typeof(BrailleEditorViewModel),
            navigationParameters: new NavigationParameters()
            {
                { ResourceStringLoader.GetString(-1811927919), currentDocument },
            },
            navType: NavigationType.OverrideTargetPortionsAccordingToTargetFunctionalities
        );
    }
}
