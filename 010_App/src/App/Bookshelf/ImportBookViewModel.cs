/*
 * Runs a book import screen. OnNavigatedTo takes the file path from the navigation parameters and
 * awaits RunImportAsync, which shows a progress message, starts a license check in the background
 * and asks the bookshelf service to import the file. Success, an already-imported book and a
 * failed import each show a message box and navigate back to the main region; an aborted import
 * only logs. Cancelling from the command or from RequestCancel aborts the import through the
 * service and then navigates back.
 */
using CommonLib.Views;
using CommonLib.Models;
using CommonLib.ViewModels;
using CommonLib.Utils;
using CommonLib.Services.Interfaces;
using LicensingLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using CommonLib.Helpers;
using System.Windows.Controls;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System;

namespace App.Bookshelf
{
    public sealed class ImportBookViewModel : NavigationAwareViewModel
    {
        private readonly FileManagerLib.Services.Interface.IFileManagerDialogService dialogService;

        private readonly Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services.IDolphinBookshelfService bookshelfService;

        private readonly LicensingLib.Services.Interfaces.ILicensingManager licensingManager;
        /// <summary>
        /// The cancel button text and command are set once here, since CancelCommand is init-only.
        /// </summary>
        public ImportBookViewModel(CommonLib.Services.Interfaces.INavigationService navigationService, FileManagerLib.Services.Interface.IFileManagerDialogService dialogService, Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services.IDolphinBookshelfService bookshelfService, LicensingLib.Services.Interfaces.ILicensingManager licensingManager) : base(navigationService)
        {
            this.dialogService = dialogService;
            this.bookshelfService = bookshelfService;
            this.licensingManager = licensingManager;
            CancelContent = CommonLib.Resources.strings.Cancel;
            CancelCommand = new CommonLib.Utils.DelegateCommand(OnCancelCommand, null);
        }

        /// <summary>
        /// Stays null unless the navigation parameters carry a string path. In that case
        /// RunImportAsync logs an error and returns without importing or navigating.
        /// </summary>
        private string filePath;

        private string importMessage;

        public string ImportMessage
        {
            get => importMessage;
            set { importMessage = value; OnPropertyChanged(StringDecoder.bfz(21318441)); }
        }
        private string cancelContent;
        public string CancelContent
        {
            get => cancelContent;
            set { cancelContent = value; OnPropertyChanged(StringDecoder.bfz(21318621)); }
        }

        public CommonLib.Utils.DelegateCommand CancelCommand { get; init; }

        public override async void OnNavigatedTo(CommonLib.Models.NavigationContext context)
        {
            if (context.NavigationParameters?[StringDecoder.bfz(21318449)] is string path)
                filePath = path;

            await RunImportAsync();
        }

        private async Task RunImportAsync()
        {
            // With a null or empty path, nothing is imported, no message box appears and the
            // screen is not left.
            if (String.IsNullOrEmpty(filePath))
            {
                NLogger.Error(StringDecoder.bfz(21318168));
                return;
            }

            ImportMessage = UiStrings.ceu();

            // The license check runs on the thread pool and is not awaited. The import starts
            // without waiting for it, and its result does not affect this method.
            Task.Run(CheckLicense);

            try
            {
                // Only the three import exception types are caught below. Any other exception
                // propagates out of this method and out of OnNavigatedTo.
                await bookshelfService.ImportBookAsync(filePath);

                NLogger.Info(StringDecoder.bfz(21318304));
                dialogService.ShowGenericMessageBox(UiStrings.ces());
                _navigationService.NavigateBack(CommonLib.Models.Navigations.Regions.RegionType.Main);
            }
            catch (DolphinAlreadyImportedException alreadyImported)
            {
                string message = StringDecoder.bfz(21318468) + alreadyImported.Message;
                NLogger.Info(message, StringDecoder.bfz(21318186), 111);
                dialogService.ShowGenericMessageBox(UiStrings.cbz());
                _navigationService.NavigateBack(CommonLib.Models.Navigations.Regions.RegionType.Main);
            }
            catch (DolphinImportBookAbortedException aborted)
            {
                // An aborted import shows nothing and does not navigate here. CancelImport, which
                // calls AbortImport, does its own navigation back.
                string message = StringDecoder.bfz(21318499) + aborted.Message;
                NLogger.Debug(message, StringDecoder.bfz(21318186), 117);
            }
            catch (DolphinImportBookFailedException failed)
            {
                NLogger.Error(StringDecoder.bfz(21318430), failed, StringDecoder.bfz(21318186), 121);
                dialogService.ShowGenericMessageBox(UiStrings.cet());
                _navigationService.NavigateBack(CommonLib.Models.Navigations.Regions.RegionType.Main);
            }
        }

        /// <summary>
        /// Aborts through the service before leaving the screen, so the import is asked to stop
        /// before the navigation back.
        /// </summary>
        public void CancelImport()
        {
            NLogger.Info(StringDecoder.bfz(21318641), StringDecoder.bfz(21318186), 77);
            AbortImport();
            _navigationService.NavigateBack(CommonLib.Models.Navigations.Regions.RegionType.Main);
        }

        /// <summary>
        /// RequestCancel and the cancel command both go through CancelImport.
        /// </summary>
        public void RequestCancel()
        {
            CancelImport();
        }

        private void AbortImport()
        {
            NLogger.Debug(StringDecoder.bfz(21318548), StringDecoder.bfz(21318186), 129);
            bookshelfService.AbortImport();
        }
        private void OnCancelCommand(object argument)
        {
            CancelImport();
        }
        private void CheckLicense()
        {
            licensingManager.DoLicenseCheck(false);
        }
    }
}
