/*
 * Menu item whose title puts the selected item name into a formatted resource text, and which
 * opens the keyboard layout dialog sized to its content and centered on its owner window when
 * triggered.
 */
using System.Windows;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;

namespace App.Menus
{
    /// <summary>
    /// ViewModel for a menu item that opens a selection dialog.
    /// </summary>
    /// <seealso cref="AbstractBaseMenuItemViewModel" />
    public sealed class DialogMenuItemViewModel : AbstractBaseMenuItemViewModel
    {
        private readonly IDialogService _dialogService;
        
        public DialogMenuItemViewModel(
            IDialogService dialogService, string selectedItem)
        {
            _dialogService = dialogService;
            Title = new ReadableString(string.Format(
                ResourceStrings.GetText041(), selectedItem));
        }
        /// <inheritdoc />
        public override void TriggerItem()
        {
            _dialogService.ShowDialog(typeof(KeyboardLayoutMenuViewModel),
                ResourceStrings.GetText018(),
                null, SizeToContent.WidthAndHeight,
                WindowStartupLocation.CenterOwner, false, false
            );
        }

        /// <summary>
        /// Rebuilds the title from the same format as the constructor, so calling it with the
        /// constructor's argument gives an identical title.
        /// </summary>
        public void UpdateTitle(string selectedItem)
        {
            Title = new ReadableString(string.Format(
                ResourceStrings.GetText041(),
                selectedItem));
            // Raises a change notification for Title after the new text is assigned, so bound
            // views show it.
            OnPropertyChanged(nameof(Title));
        }
    }
}
