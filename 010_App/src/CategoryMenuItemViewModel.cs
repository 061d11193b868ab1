/*
 * Menu entry for one category of a content provider: its title is the category name, and
 * triggering it chooses the next page by provider type and by whether the category leads deeper.
 */
using System;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using CommonLib.Models.Navigations.Regions;
using CommonLib.ViewModels;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public sealed class CategoryMenuItemViewModel : AbstractBaseMenuItemViewModel
{
	private readonly INavigationService _navigationService;

	public readonly Category SelectedCategory;
	private readonly ContentProvider _contentProvider;

	public CategoryMenuItemViewModel(
		ContentProvider contentProvider,
		Category category,
		INavigationService navigationService) : base()
	{
		_contentProvider = contentProvider;
		SelectedCategory = category;
		_navigationService = navigationService;
		Title = new ReadableString(SelectedCategory.Name);
	}

	public override void TriggerItem()
	{
		// The entry is built on every trigger but only passed on when navigation reaches a leaf
		// page.
		CategoryEntry categoryEntry = new(
		  SelectedCategory.Name,
		  _contentProvider.Id,
		  SelectedCategory,
		  1,
		  String.Empty);

		// Provider types other than VictorCentral and MyBooks match no case, so triggering does
		// nothing.
		switch ((ProviderType)_contentProvider.Type)
		{
			case ProviderType.VictorCentral:
				// A category with sub-categories or one marked dynamic opens another category
				// list; any other goes to book selection with the entry.
				if (Category.HasSubCategories(SelectedCategory) || Category.IsDynamic(SelectedCategory))
				{
					_navigationService.NavigateTo(typeof(CategoryListViewModel),
					  new NavigationParameters
					  {
						  { ParamConstants.Provider, _contentProvider },
						  { ParamConstants.Category, SelectedCategory }
					  });
				}
				else
				{
					_navigationService.NavigateTo(typeof(BookSelectionViewModel),
					  new NavigationParameters
					  {
						  { ParamConstants.ContentProviderNavigationContext, categoryEntry },
					  });
				}
				break;
			case ProviderType.MyBooks:
				// Here only sub-categories lead deeper, into a category menu; a dynamic category
				// is treated as a leaf and opens the magazine list under a different parameter
				// key.
				if (Category.HasSubCategories(SelectedCategory))
				{
					_navigationService.NavigateTo(typeof(CategoryMenuViewModel),
					  new NavigationParameters
					  {
						  { ParamConstants.Provider, _contentProvider },
						  { ParamConstants.Category, SelectedCategory }
					  });
				}
				else
				{
					_navigationService.NavigateTo(typeof(MagazineListViewModel2),
					  new NavigationParameters
					  {
						  { DolphinPageNavigationParams.CurrentLibrary, categoryEntry },
					  });
				}
				break;
		}
	}
}
