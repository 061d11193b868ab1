/*
 * Base class for dialog view models. The constructor connects OkCommand and CancelCommand to the
 * virtual methods OnOk and OnCancel, which by default navigate the main region back; subclasses
 * override them to close the dialog in another way.
 */
using System.Windows.Threading;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;

namespace App.Bookshelf
{
	public abstract class DialogViewModelBase : AbstractBaseMenuViewModel
	{
		private string _headerTitle = null!;

		public DialogViewModelBase(INavigationService navigationService)
			: base(navigationService)
		{
			CancelCommand = new DelegateCommand(OnCancelCommandExecuted);
			OkCommand = new DelegateCommand(OnOkCommandExecuted);
		}

		public static string OkLabel => strings.OkLabel;

		public static string CancelLabel => strings.Cancel;

		public string HeaderTitle
		{
			get => _headerTitle;
			set
			{
				// Change notification is raised on every assignment, even when the value is the
				// same.
				_headerTitle = value;
				OnPropertyChanged(nameof(HeaderTitle));
			}
		}

		public DelegateCommand OkCommand { get; init; }

		public DelegateCommand CancelCommand { get; init; }

		public virtual void OnOk()
		{
			_navigationService.NavigateBack(RegionType.Main);
		}

		public virtual void OnCancel()
		{
			_navigationService.NavigateBack(RegionType.Main);
		}

		/// <summary>
		/// Queues an action with an empty body at Input priority and returns without waiting for
		/// it.
		/// </summary>
		protected static void DispatchOnUiThread()
		{
			DispatcherHelper.Dispatcher.BeginInvoke(() =>
			{
			}, DispatcherPriority.Input);
		}

		private void OnCancelCommandExecuted(object? obj)
		{
			OnCancel();
		}

		private void OnOkCommandExecuted(object? obj)
		{
			OnOk();
		}
	}
}
