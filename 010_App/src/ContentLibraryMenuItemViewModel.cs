/*
 * A menu entry for one content library: the constructor picks its title from the library type, and
 * triggering it navigates to the matching list view model.
 */
using System.CodeDom.Compiler;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using App.Bookshelf;
using CommonLib.ViewModels;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public sealed class ContentLibraryMenuItemViewModel : AbstractBaseMenuItemViewModel
{
	/// <summary>
	/// Anything other than Book counts as magazines, both for the title and for the navigation
	/// target.
	/// </summary>
	public ContentLibraryType LibraryType;

	private readonly INavigationService _navigationService;

	public ContentLibraryMenuItemViewModel(INavigationService navigationService, ContentLibraryType itemsType)
	{
		_navigationService = navigationService;
		LibraryType = itemsType;
		base.Title = new ReadableString((itemsType == ContentLibraryType.Book) ? UiStrings.BooksTitle() : UiStrings.MagazinesTitle());
	}

	public override void TriggerItem()
	{
		_navigationService.NavigateTo((LibraryType == ContentLibraryType.Book) ? typeof(BookshelfViewModel) : typeof(MagazineListViewModel));
	}
}
