/*
 * Shows one magazine issue as a checkable menu entry whose check state follows whether the issue
 * is stored locally. Triggering the entry, directly or through its checkbox command, opens a local
 * issue in the reader by navigation. Otherwise it refreshes the issue's info from the bookshelf
 * service, then shows a download dialog and a please-wait dialog that is given the supplied close
 * callback. ReturnIssueAsync deletes the issue through the same service and then opens each
 * location URL attached to it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using CommonLib.Services.Interfaces;
using CommonLib.Resources;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using Zaltaria.NLogger;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Models;


namespace App.Bookshelf
{
	public sealed class IssueMenuItemViewModel : CheckableMenuItemViewModel
	{
		readonly INavigationService _navigationService;
		readonly IDialogService _dialogService;
		readonly IDolphinBookshelfService _dolphinBookshelfService;

		public Issue Issue;
		public Magazine Magazine;

		readonly Func<Task> _onCloseEvent;

		#region ctor
		public IssueMenuItemViewModel(Issue issue, Magazine magazine, INavigationService navigationService, IDialogService dialogService, IDolphinBookshelfService dolphinBookshelfService, Func<Task> onCloseEvent)
				: base()
		{
			Title = new ReadableString(issue.Name);
			_navigationService = navigationService;
			_dialogService = dialogService;
			_dolphinBookshelfService = dolphinBookshelfService;
			Issue = issue;
			Magazine = magazine;
			_onCloseEvent = onCloseEvent;
			// The initial check state comes from local availability, so a downloaded issue shows
			// as checked when the entry is built.
			base.IsItemChecked = issue.AvailableLocally;
			CheckboxCommand = new DelegateCommand(OnCheckBoxCommand, null);
		}
		#endregion

		/// <summary>
		/// Checkbox clicks route here too. For a non-local issue the refresh is awaited first, so
		/// the download dialog receives the refreshed Issue.
		/// </summary>
		public override async void TriggerItem()
		{
			if (Issue.AvailableLocally)
			{
				NLogger.Debug($"Issue {Issue.Name} is available. Lets lend it first.", nameof(IssueMenuItemViewModel));
				IsItemChecked = true;
				_navigationService.NavigateTo(typeof(BookReaderViewModel), new NavigationParameters() { { nameof(Issue), Issue } }, null, NavigationType.NEW);
			}
			else
			{
				NLogger.Debug("Downloading issue", nameof(IssueMenuItemViewModel));
				await RefreshIssue();
				_dialogService.ShowDialog(typeof(IssueDownloadViewModel), UiStrings.GetIssueDownloadTitle(),
					new NavigationParameters() { { nameof(Issue), Issue }, { nameof(Magazine), Magazine } },
					SizeToContent.Manual, WindowStartupLocation.CenterOwner, false, false);
				_dialogService.ShowPleaseWaitDialog(UiStrings.GetPleaseWaitMessage(), _onCloseEvent);
			}
		}

		private async Task RefreshIssue()
		{
			Issue issue = null;
			try
			{
				NLogger.Debug("Refreshing issue info", nameof(IssueMenuItemViewModel));
				// If the lookup throws or returns null, the current Issue is kept and the download
				// dialog still opens with it.
				issue = await _dolphinBookshelfService.GetIssueInfoAsync(Issue.Id, Issue.Edition, Magazine.Handle.Id);
			}
			catch (Exception ex)
			{
				NLogger.Error("Failed to refresh issue info", ex, nameof(IssueMenuItemViewModel));
			}
			if (issue != null)
			{
				Issue = issue;
			}
		}

		private void OnCheckBoxCommand(object obj)
		{
			TriggerItem();
		}

		public async Task ReturnIssueAsync()
		{
			NLogger.Info($"Returning issue: {Issue.Name}", nameof(IssueMenuItemViewModel));
			await _dolphinBookshelfService.DeleteIssueAsync(Issue, Magazine.Handle.Id);
			// Locations are read from Issue only after the delete completes, and each URL is
			// opened together with the issue id.
			Issue.Locations.ForEach(OpenLocation);
		}

		void OpenLocation(Location location)
		{
			LinkLauncher.Open(location.Url, Issue.Id);
		}
	}
}
