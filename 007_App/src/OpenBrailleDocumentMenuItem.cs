/*
 * Opens an existing braille document. The repository both shows the picker and loads the file, and
 * a null result ends the action. A loaded BrailleDocument object is sent to the braille editor
 * under the same parameter key that the import item uses for its filtered text string.
 */
using App.Shell;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;

public sealed class OpenBrailleDocumentMenuItem : AbstractBaseMenuItemViewModel
{
	private readonly INavigationService _navigationService;
	private readonly IBrailleDocumentRepository2 _importDataService;

	public OpenBrailleDocumentMenuItem(INavigationService navigationService, IBrailleDocumentRepository2 importDataService)
	{
		_navigationService = navigationService;
		_importDataService = importDataService;
		Title = new ReadableString(StringResources.ResourceString29());
	}

	public override async void TriggerItem()
	{
		BrailleReaderLib.Models.BrailleDocument? brailleDocument = await _importDataService.PickAndOpenDocumentAsync();
		if (brailleDocument != null)
		{
			NavigationParameters brlNavigationParameters = new();
			brlNavigationParameters.Add(CommonResources.Parameters.BrailleDocument, brailleDocument);
			_navigationService.NavigateTo(typeof(BrailleEditorViewModel), brlNavigationParameters);
		}
	}
}
