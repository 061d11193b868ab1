/*
 * Shows the available updates in a dialog and lets the user either install them or dismiss the
 * dialog. On navigation, it reads a collection of assets from the navigation parameters, starts a
 * license check in the background, and builds one menu item per asset, including its release
 * notes. The install and cancel commands both close the dialog. Only install clears
 * IsReminderEnabled, and that flag decides whether OnUpdateDialogClosed pushes the next update
 * notification back by a day.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using LicensingLib.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UpdateLib.Models.Builds;
using UpdateLib.Services.Interfaces;

namespace App.Menus
{
    public sealed class UpdatesAvailableViewModel : UpdateMenuViewModel
    {
        private DelegateCommand installUpdatesCommand;
        private readonly DelegateCommand cancelCommand;
        /// <summary>
        /// Holds the assets from the last OnNavigatedTo call; it stays null until a navigation
        /// supplies a non-null collection.
        /// </summary>
        private IEnumerable<IVersionableAsset> availableUpdates;

        // Commands
        public DelegateCommand InstallUpdatesCommand { get => installUpdatesCommand; set => installUpdatesCommand = value; }
        public DelegateCommand CancelCommand { get => cancelCommand; init => cancelCommand = value; }

        /// <summary>
        /// OnUpdateDialogClosed reads this flag and then resets it, so a false value set by install
        /// lasts for one close only.
        /// </summary>
        public bool IsReminderEnabled = true;

        public UpdatesAvailableViewModel(
            IUpdateSettings settings,
            IStartable startable,
            INetworkingService networkingService,
            INavigationService navigationService,
            IDialogService dialogService,
            IUpdateService updateService,
            ILicensingManager licensingManager,
            IAssetPublisher assetPublisher) :
            base(settings, startable, networkingService, updateService, navigationService, dialogService, licensingManager, assetPublisher)
        {
            InstallUpdatesCommand = new DelegateCommand(ExecuteInstallUpdates);
            CancelCommand = new DelegateCommand(ExecuteCancel);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Get updates from parameters
            IEnumerable<IVersionableAsset> updates =
                navigationContext.NavigationParameters?[StringLookup.dje_zGN2JQQLB_ejd(-611979610)]
                as IEnumerable<IVersionableAsset>;
            if (updates is not null)
            {
                // Just to make sure we have the license is correct
                Task.Run(RunLicenseCheck);
                availableUpdates = updates;

                List<UpdateMenuItem> updateListItems = new List<UpdateMenuItem>();
                foreach (IVersionableAsset update in updates)
                {
                    // An asset with no release notes gets an empty string instead of null.
                    string relNotes = updateService.GetReleaseNotes(update.Id) ?? string.Empty;
                    UpdateInfo updateInfo = new UpdateInfo(update.Id, update.Description, relNotes, string.Empty,
                        update.Version.ToString(), UpdateStatus.UpdateAvailable);
                    updateListItems.Add(new UpdateMenuItem(dialogService, updateInfo));
                }
                SetItems(updateListItems);
            }
        }

        public void OnUpdateDialogClosed()
        {
            // Example: after cancel the flag is still true, so the next notification date becomes
            // now plus one day; after install it is false and the date is left unchanged.
            if (IsReminderEnabled)
            {
                NLogger.Info("Still on the update page, pushing it back to the future by 24 hours");
                settings.SetNextUpdateNotificationDate(DateTime.Now.AddDays(1));
            }

            // Restores the default so that the next close postpones the reminder again, unless
            // install runs first.
            IsReminderEnabled = true;
        }

        private void ExecuteInstallUpdates(object parameter)
        {
            IsReminderEnabled = false; // Make sure we don't show warning later on
            // Not awaited, so the dialog closes right after the update is started.
            RunUpdateAsync();
            dialogService.CloseDialog(ResourceStrings.GetText112(), false);
        }

        private void ExecuteCancel(object parameter)
        {
            dialogService.CloseDialog(ResourceStrings.GetText112(), false);
        }

        /// <summary>
        /// To make sure we have the correct license 
        /// </summary>
        private void RunLicenseCheck()
        {
            licensingManager.DoLicenseCheck(onlyIfOnline: false);
        }
    }
}
