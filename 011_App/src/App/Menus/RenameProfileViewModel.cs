/*
 * Backs a dialog where the user enters a description. Navigating to it clears the text. OK sends
 * it through the settings store unless it is blank, and Cancel clears the report-dialog-shown flag
 * and then closes the dialog. OK reads the text from its command parameter rather than from
 * Description.
 */
using System;
using CommonLib.ViewModels;
using CommonLib.Utils;
using CommonLib.Services.Interfaces;

namespace App.Menus
{
    /// <summary>
    /// Crash report dialog view model: OK sends the report with a non-blank note, and Cancel
    /// marks the dialog closed and closes it.
    /// </summary>
    public sealed class RenameProfileViewModel : NavigationAwareViewModel
    {
        private readonly ISettingsStore settingsStore;
        private readonly IDialogService dialogService;

        private string description;
        private DelegateCommand okButtonCommand, cancelCommand;

        /// <summary>
        /// Initialize a new instance of the RenameProfileViewModel class.
        /// </summary>
        public RenameProfileViewModel(ISettingsStore settingsStore, IDialogService dialogService, INavigationService navigationService) : base(navigationService)
        {
            this.settingsStore = settingsStore;
            this.dialogService = dialogService;
            OkButtonCommand = new DelegateCommand(OnOkButton, null);
            CancelCommand = new DelegateCommand(OnCancel, null);
        }

        public string Description
        {
            get => description;
            set
            {
                description = value;
                // The change notification lets a bound field refresh, as when navigation resets
                // the text to empty.
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// The labels are static and read from the resource strings on every access.
        /// </summary>
        public static string TitleLabel => ResourceStrings.GetText040();
        public static string DescriptionLabel => ResourceStrings.GetText037();

        public static string OkLabel => ResourceStrings.GetText092();
        public static string CancelLabel => ResourceStrings.GetCancelText();
        public static string HintLabel => ResourceStrings.GetText039();

        public DelegateCommand OkButtonCommand
        {
            get { return okButtonCommand; }
            set { okButtonCommand = value; }
        }
        public DelegateCommand CancelCommand
        {
            get { return cancelCommand; }
            set { cancelCommand = value; }
        }

        /// <summary>
        /// Passing false records that the report dialog is no longer shown, and Cancel calls this
        /// before closing.
        /// </summary>
        public void MarkReportDialogClosed()
        {
            settingsStore.SetReportDialogShown(false);
        }

        public override void OnNavigatedTo(CommonLib.Models.NavigationContext navigationContext)
        {
            // Clearing the text on each navigation keeps an earlier entry from reappearing.
            Description = String.Empty;
        }

        private void SendReport(string name)
        {
            // Null, empty or whitespace-only text such as "  " shows a message box and sends
            // nothing, leaving the dialog open.
            if (string.IsNullOrWhiteSpace(name))
            {
                dialogService.ShowGenericMessageBox(ResourceStrings.GetText035());
                return;
            }

            // This passes the text with false as the second argument, and this method neither
            // awaits the call nor closes the dialog.
            settingsStore.TrySendReportAsync(name, false);
        }

        private void OnCancel()
        {
            MarkReportDialogClosed();
            // Cancel closes the dialog with false as its result.
            dialogService.CloseDialog(false);
        }

        private void OnOkButton(object name)
        {
            // The as-cast turns any non-string parameter into null, which SendReport then rejects.
            SendReport(name as string);
        }
    }
}
