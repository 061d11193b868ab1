/*
 * Menu view model for the file manager that keeps a dialog service and a bindable header title.
 * Triggering delegates to the current selection.
 */
namespace App.Shell
{
    public class FileManagerMenuViewModel : CommonLib.ViewModels.AbstractBaseMenuViewModel
    {
        protected readonly FileManagerLib.Services.Interface.IFileManagerDialogService _fileManagerDialogService;

        string _headerTitle = string.Empty;

        public FileManagerMenuViewModel(CommonLib.Services.Interfaces.INavigationService navigationService, FileManagerLib.Services.Interface.IFileManagerDialogService fileManagerDialogService) : base(navigationService)
        {
            _fileManagerDialogService = fileManagerDialogService;
        }

        public string HeaderTitle
        {
            get => _headerTitle;
            set
            {
                _headerTitle = value;
                // No equality check, so every assignment notifies bindings, even when the value is
                // unchanged.
                OnPropertyChanged(nameof(HeaderTitle));
            }
        }

        /// <summary>
        /// With no selection, nothing is triggered.
        /// </summary>
        public override void TriggerSelectedItem() => _selectedItem?.TriggerItem();

        /// <summary>
        /// False when nothing is selected or when the selection is not a checkable item.
        /// </summary>
        public bool IsCheckableItemSelected() => _selectedItem is CommonLib.ViewModels.CheckableMenuItemViewModel;
    }
}
