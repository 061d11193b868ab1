/*
 * Shows the reader's current location as a list of menu lines. On navigation it takes a
 * PositionRecord from the parameters, builds the lines and queues focus at Loaded priority. OK and
 * Cancel close the dialog through the dialog service instead of navigating back, then call
 * DispatchOnUiThread.
 */
using System.Collections.Generic;
using System.Windows.Threading;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using Zaltaria.NLogger;

namespace App.Bookshelf
{
	public sealed class WhereAmIDialogViewModel : DialogViewModelBase
	{
		/// <summary>
		/// The parameter the dialog reads its PositionRecord from.
		/// </summary>
		public const string SPECIAL_PARAMETER_BOOKMARK = nameof(SPECIAL_PARAMETER_BOOKMARK);

		private readonly IFileManagerDialogService _fileManagerDialogService;
		private PositionRecord? _currentPageMark;

		public WhereAmIDialogViewModel(
			INavigationService navigationService,
			IFileManagerDialogService fileManagerDialogService)
			: base(navigationService)
		{
			_fileManagerDialogService = fileManagerDialogService;

			HeaderTitle = strings.WhereAmI;

			OkButtonCommand = new DelegateCommand(OnOkButtonExecuted);
		}

		public DelegateCommand OkButtonCommand { get; set; }

		public override void OnNavigatedTo(NavigationContext navigationContext)
		{
			// When the parameter is missing, the previous record, which may be null, is kept.
			if (navigationContext.NavigationParameters?[SPECIAL_PARAMETER_BOOKMARK] is PositionRecord currentPageMark)
			{
				_currentPageMark = currentPageMark;
			}

			BuildItems();

			_ = DispatcherHelper.Dispatcher.InvokeAsync(ViewModelFocus, DispatcherPriority.Loaded);
		}

		/// <summary>
		/// The book line appears only for a non-empty title and the page line only for a non-null
		/// DocumentPage. The position line is always added, even with no record.
		/// </summary>
		public void BuildItems()
		{
			List<ReaderModeMenuItem> items = [];

			if (!string.IsNullOrEmpty(_currentPageMark?.Book))
			{
				items.Add(new ReaderModeMenuItem(string.Format(UiStrings.WhereAmIBookInfo(), _currentPageMark.Book)));
			}

			if (_currentPageMark?.DocumentPage != null)
			{
				items.Add(new ReaderModeMenuItem(string.Format(UiStrings.WhereAmIPageInfo(), _currentPageMark.DocumentPage)));
			}

			items.Add(new ReaderModeMenuItem(string.Format(UiStrings.WhereAmIPositionInfo(), _currentPageMark?.Position)));

			SetItems(items);
		}

		public override void OnOk()
		{
			// IndexOf gives -1 if the selection is not in the list; the index is used only for
			// logging.
			int index = _listItems.IndexOf(SelectedItem);
			NLogger.Debug($"Where am I item selected: {SelectedItem.Title.DisplayString}, index {index}", nameof(OnOk), 74);
			_ = _fileManagerDialogService.CloseDialog(false);
			DispatchOnUiThread();
		}

		public override void OnCancel()
		{
			NLogger.Debug("Where am I dialog cancelled", nameof(OnCancel), 81);
			_ = _fileManagerDialogService.CloseDialog(false);
			DispatchOnUiThread();
		}

		/// <summary>
		/// Closes the dialog without the logging or the DispatchOnUiThread call that OnOk performs.
		/// </summary>
		private async void OnOkButtonExecuted(object? obj)
		{
			await _fileManagerDialogService.CloseDialog(false);
		}
	}
}
