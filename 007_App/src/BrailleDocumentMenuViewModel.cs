/*
 * Shows the braille documents as a menu in the right region and keeps that menu in step with
 * document changes. When the menu is navigated to, it loads the documents. If there are none, it
 * shows a toast and goes back; otherwise it adds one open-document item per document. The
 * constructor subscribes to DocumentChanged, and each change either removes the matching item or
 * clears the menu and leaves.
 */
using System.Linq;
using App.Shell;
using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;

public sealed class BrailleDocumentMenuViewModel : FileManagerMenuViewModel
{
    protected readonly IBrailleDocumentRepository2 DocumentService;

    private readonly IBrailleDocumentRepository mBrailleDocumentRepository;

    public BrailleDocumentMenuViewModel(INavigationService navigationService, IFileManagerDialogService fileManagerDialogService,
        IBrailleDocumentRepository2 documentService, IBrailleDocumentRepository brailleDocumentRepository) :
        base(navigationService, fileManagerDialogService)
    {
        DocumentService = documentService;
        mBrailleDocumentRepository = brailleDocumentRepository;
        HeaderTitle = StringResources.ResourceString30();
        DocumentService.DocumentChanged += OnDocumentsChanged;
    }

    public override async void OnNavigatedTo(NavigationContext navigationContext)
    {
        var document = await DocumentService.ListDocumentsAsync();
        if (!document.Any())
        {
            _fileManagerDialogService.ShowToastMessage(StringResources.DocumentListEmpty(), string.Empty,
                Windows.UI.Notifications.ToastNotificationPriority.Default);
            GoBack(RegionType.Right);
        }
        else
        {
            SetItems(document.Select(x => CreateOpenDocumentMenuItem(x)));
        }
    }

    public void OnDocumentsChanged(object? sender, BrailleDocument brailleDocument)
    {
        // With one item or fewer, removing the changed document would empty the menu, so the list
        // is cleared and the right region goes back instead.
        if (ListItems.Count <= 1)
        {
            ListItems.Clear();
            GoBack(RegionType.Right);
            return;
        }

        // Items are matched by DocumentId, so a document that has no item in the list leaves the
        // menu unchanged.
        var sender_document = ListItems.OfType<OpenDocumentMenuItem>()
            .FirstOrDefault(x => x.DocumentId == brailleDocument.DocumentId);

        if (sender_document != null)
        {
            RemoveItems(new[] { sender_document }, ListItems.First());
        }
    }

    private OpenDocumentMenuItem CreateOpenDocumentMenuItem(BrailleDocument document)
    {
        return new OpenDocumentMenuItem(document, _navigationService,
            mBrailleDocumentRepository,
            DocumentService, _fileManagerDialogService);
    }
}
