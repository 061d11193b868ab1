using System.Linq;
using CommonLib.Models;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;

namespace App.Menus
{
	/// <summary>
	/// ViewModel for the keyboard layout selector. It displays the layouts that can be selected.
	/// </summary>
	public sealed class KeyboardLayoutMenuViewModel : AbstractBaseMenuViewModel
	{
		private readonly IListStore listStore;
		private readonly IDialogService dialogService;
		private readonly IUpdateSettings settings;

		private string headerTitle;

		/// <summary>
		/// Constructor for the keyboard layout selector,
		/// It initializes the title of the view model with the appropriate keyboard language selector name
		/// </summary>
		/// <param name="settings">The settings that provide the current layout</param>
		/// <param name="navigationService">The navigation service for the ViewModel</param>
		/// <param name="dialogService">The service for dialogs</param>
		/// <param name="listStore">The store that provides the layout items</param>
		public KeyboardLayoutMenuViewModel(
			IUpdateSettings settings,
			INavigationService navigationService,
			IDialogService dialogService,
			IListStore listStore)
			: base(navigationService)
		{
			this.settings = settings;
			this.listStore = listStore;
			this.dialogService = dialogService;

			HeaderTitle = ResourceStrings.GetText021();
		}

		/// <summary>
		/// Returns the ok label property
		/// </summary>
		public static string OkLabel => strings.OkLabel;

		/// <summary>
		/// Returns the cancel label property
		/// </summary>
		public static string CancelLabel => strings.Cancel;

		/// <summary>
		/// Returns the panel name
		/// </summary>
		public string HeaderTitle
		{
			get => headerTitle;
			set
			{
				headerTitle = value;
				// Notify after storing the field so that bound views read the new title.
				OnPropertyChanged(StringLookup.Get(-611978934));
			}
		}

		/// <inheritdoc />
		public override void OnNavigatedTo(NavigationContext navigationContext)
		{
			// Items are reloaded from the store each time this menu is navigated to, so the list
			// matches the store at that moment.
			SetItems(this.listStore.GetRecords());
		}

		/// <summary>
		/// close the dialog window
		/// </summary>
		public void Cancel()
		{
			// This only closes the dialog and makes no layout change.
			dialogService.CloseDialog(false);
		}

		/// <summary>
		/// Moves the focus to the item of the current layout
		/// </summary>
		public void FocusCurrentLayout()
		{
			// Identify the index of the selected layout
			int focusIdx = ListItems.Cast<KeyboardLayoutMenuItem>().ToList().FindIndex(IsCurrentLayout);

			// FindIndex gives the first matching item, or -1 when none matches, and that index is
			// passed to ViewModelFocus unchanged.
			ViewModelFocus(focusIdx);
		}

		/// <summary>
		/// The FindIndex predicate reads the settings value again on every call.
		/// </summary>
		private bool IsCurrentLayout(KeyboardLayoutMenuItem item)
		{
			return item.KeyboardLayoutId == this.settings.GetKeyboardLayoutId();
		}
	}
}
