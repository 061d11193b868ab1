using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using System;
using System.Threading.Tasks;
using CommonLib.Models;
using CommonLib.Services.Interfaces;

namespace App.Bookshelf
{
    /// <summary>
    /// Issue download view model.
    /// </summary>
    public sealed class IssueDownloadViewModel : ProgressDialogBase
    {

        #region << Constructors >>
        public IssueDownloadViewModel(INavigationService navigationService, IDialogService dialogServiceParam, IContentService contentService)
            : base(navigationService, dialogServiceParam, contentService)
        {
            // Cancellation is off, so OnCancelRequested only logs a warning.
            IsCancellable = false; // Disable cancel button
        }
        #endregion

        #region << Variables >>
        private Issue? _issue;
        private Magazine? _magazine;
        #endregion

        #region << Methods >>

        /// <summary>
        /// On navigation to event methods for the context of this navigation event.
        /// </summary>
        /// <param name="navigationContext"></param>
        public override async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Asign navigationParameters to class fields
            navigationContext.NavigationParameters?.TryGetValue(nameof(Issue), out _issue);
            // If NavigationParameters is null, neither field is assigned. A null issue, or one
            // with no locations, makes RunProgressAsync log and return without downloading.
            navigationContext.NavigationParameters?.TryGetValue(nameof(Magazine), out _magazine);

            await RunProgressAsync();
        }

        /// <summary>
        /// On navigated from events methods for the context of this navigation event.
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The parameters are replaced, not merged, so only HasOpen = false remains.
            navigationContext.NavigationParameters = new NavigationParameters
            {
                { "HasOpen", false }
            };
        }

        /// <summary>
        /// On cancel method.
        /// </summary>
        public override void OnCancelRequested()
        {
            NLogger.Warn("Dev: \uE0B9[space]Cancel button not activated.", "ViewModels/Library/Dialogs/DownloadIssueViewModel.cs");
        }

        /// <summary>
        /// Both guard exits return before DownloadProgressChanged is subscribed, so the unsubscribe in
        /// finally only ever pairs with the subscribe below.
        /// </summary>
        public override async Task RunProgressAsync()
        {
            if (this._issue == null || this._issue.Locations.Count == 0)
            {
                NLogger.Error("issue is empty have no location.", null, "ViewModels/Library/Dialogs/DownloadIssueViewModel.cs");
                return;
            }

            // Get the Location with the correct module file format
            Location? moduleLocation = FileFormatSupportHelper.GetDefaultLocation(this._issue.Locations);
            // A null result means no location was chosen, so no download is attempted.
            if (moduleLocation is null)
            {
                NLogger.Error("download issue without location. Operation cancelled.", null, "ViewModels/Library/Dialogs/DownloadIssueViewModel.cs");
                return;
            }

            NLogger.Debug($"\uE0e3[space]Download issue '{this._issue.Name}' of format '{moduleLocation.ContentType}'", "ViewModels/Library/Dialogs/DownloadIssueViewModel.cs");

            // Subscribed just before the try, so the finally block removes the handler whether the
            // download succeeds or throws.
            this.contentService.DownloadProgressChanged += this.OnProgressBarChanged;

            this.ProgressMessage = UiStrings.DOWNLOADING_CONTENT;
            ProgressBarValue = 0;
            try
            {
                // Reports 0 so the bar starts empty before the first progress event arrives.
                this.OnProgressBarChanged(null, 0);

                await this.contentService.DownloadBookAsync(this._issue.Id, this._issue.Edition, this._magazine.Handle.Id);

                NLogger.Info("\uE03a[space]Download success", "ViewModels/Library/Dialogs/DownloadIssueViewModel.cs");
                // Success closes the dialog with true. Each handled exception closes it with
                // false, and a failed download also shows a generic message.
                await this._dialogService.CloseDialog(true);
            }
            catch (BookshelfException)
            {
                NLogger.Debug("\uE05e[space]Download cancelled", "ViewModels/Library/Dialogs/DownloadIssueViewModel.cs");
                await this._dialogService.CloseDialog(false);
            }
            catch (DolphinDownloadBookAbortedException downloadEx)
            {
                NLogger.Error("\uE02d[space]Download aborted!", downloadEx, "ViewModels/Library/Dialogs/DownloadIssueViewModel.cs");
                await this._dialogService.CloseDialog(false);
            }
            catch (DolphinDownloadBookFailedException downloadEx)
            {
                NLogger.Error("\uE02d[space]Download failed!", downloadEx, "ViewModels/Library/Dialogs/DownloadIssueViewModel.cs");
                _dialogService.ShowGenericMessageBox(UiStrings.AN_ERROR_OCCURRED_WHILE_OPERATION);
                await this._dialogService.CloseDialog(false);
            }
            catch (DolphinDownloadBookInvalidUrlException ex)
            {
                NLogger.Error("\uE02d[space]Unable to download!", ex, "ViewModels/Library/Dialogs/DownloadIssueViewModel.cs");
                await this._dialogService.CloseDialog(false);
            }
            finally
            {
                this.contentService.DownloadProgressChanged -= this.OnProgressBarChanged;
            }

        }
        #endregion
    }
}
