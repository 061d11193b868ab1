/*
 * Backs the application settings dialog as a menu of checkable items; the only item toggles the
 * delete confirmation stored in Settings.Default. Selecting an item through TriggerSelectedItem
 * runs its checkbox command with the flipped state, which writes and saves the setting, and then
 * flips the displayed check. CloseCommand asks the dialog service to close the dialog with false.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using FileManagerLib.Properties;
using FileManagerLib.Resources.Strings;
using FileManagerLib.Services.Interface;
using System.Diagnostics;

namespace FileManagerLib.ViewModels
{
    /// <summary>
    /// ViewModel for the Application Settings dialog.
    /// </summary>
    public class ApplicationSettingsViewModel : AbstractBaseMenuViewModel
    {
        private readonly IFileManagerDialogService _dialogService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DelegateCommand? _closeCommand;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _headerTitle = Strings.ApplicationSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationSettingsViewModel"/> class.
        /// </summary>
        /// <param name="navigationService">The navigation service for navigating between views.</param>
        public ApplicationSettingsViewModel(INavigationService navigationService, IFileManagerDialogService dialogService) : base(navigationService)
        {
            _dialogService = dialogService;
            CloseCommand = new DelegateCommand(CloseDialogAction);

            SetItems([
                CreateDeleteWarningMenuItem()
            ]);
        }

        /// <summary>
        /// Gets the header title of the dialog.
        /// </summary>
        public string HeaderTitle
        {
            get { return _headerTitle; }
        }

        /// <summary>
        /// Gets the command that closes the dialog.
        /// </summary>
        public DelegateCommand? CloseCommand
        {
            get { return _closeCommand; }
            private set { _closeCommand = value; }
        }

        /// <inheritdoc/>
        public override void TriggerSelectedItem()
        {
            if (_selectedItem is CheckableMenuItemViewModel item)
            {
                // The command gets the new value before IsItemChecked changes. With the item
                // checked, Execute(false) saves IsDeleteWarningEnabled as false, and then the
                // check is cleared.
                item.CheckboxCommand?.Execute(!item.IsItemChecked);
                item.IsItemChecked = !item.IsItemChecked;
            }
        }

        private CheckableMenuItemViewModel CreateDeleteWarningMenuItem()
        {
            return new CheckableMenuItemViewModel
            {
                Title = Strings.DisplayDeleteConfirmation,
                IsItemChecked = Settings.Default.IsDeleteWarningEnabled,
                FontSize = 12.8,
                CheckboxCommand = new DelegateCommand(o =>
                {

                    // Arguments that are not bool, including null, are ignored and nothing is
                    // saved.
                    if (o is bool state)
                    {
                        Settings.Default.IsDeleteWarningEnabled = state;
                        // Saving at once makes each toggle persist without a separate save step.
                        Settings.Default.Save();
                    }
                })
            };
        }

        void CloseDialogAction(object? o)
        {
            // Closing always passes false to CloseDialog, whatever the user toggled, because each
            // toggle is already saved.
            _dialogService.CloseDialog(false);
        }
    }
}
