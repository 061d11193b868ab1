/*
 * Holds a fixed, read-only set of three add-in menu items, each built with the shared dialog
 * service and its own descriptor object. CheckAddIns filters them down to the installed ones,
 * refreshes each one's checked state and hands them to the base menu's item list. If none are
 * installed, it empties the list and shows a message instead. TriggerSelectedItem forwards the
 * base class's current selection to that item.
 */
namespace App.Menus
{
    using System.Collections.Generic;
    using System.Linq;
    using App.Menus;
    using CommonLib.Models;
    using CommonLib.Services.Interfaces;
    using CommonLib.Utils;
    using CommonLib.ViewModels;

    public sealed class AddInCheckMenuViewModel : AbstractBaseMenuViewModel
    {
        private readonly IDialogService _dialogService;

        private DelegateCommand _addInCheckCommand;

        private readonly IEnumerable<AddInMenuItemViewModel> _addIns;

        public DelegateCommand OnAddInCheckCommand
        {
            get
            {
                return _addInCheckCommand;
            }
            set
            {
                _addInCheckCommand = value;
            }
        }

        public AddInCheckMenuViewModel(INavigationService navigationService, IDialogService dialogService)
            : base(navigationService)
        {
            _dialogService = dialogService;
            AddInMenuItemViewModel wordAddIn = new AddInMenuItemViewModel(dialogService, new WordAddInRegistration());
            AddInMenuItemViewModel excelAddIn = new AddInMenuItemViewModel(dialogService, new ExcelUpdateTarget());
            AddInMenuItemViewModel outlookAddIn = new AddInMenuItemViewModel(dialogService, new OutlookUpdateDescriptor());
            _addIns = new ReadOnlyItems<AddInMenuItemViewModel>(new AddInMenuItemViewModel[3] { wordAddIn, excelAddIn, outlookAddIn });
        }

        /// <summary>
        /// The three checks (Word, Excel, Outlook) are fixed at construction and kept in this order. Only the installed
        /// ones become list items.
        /// </summary>
        public void CheckAddIns()
        {
            // Where is lazy, so Any, the foreach and SetItems each enumerate it again, and
            // IsAddInInstalled is read again on each pass.
            IEnumerable<AddInMenuItemViewModel> enumerable = _addIns.Where((AddInMenuItemViewModel addIn) => addIn.IsAddInInstalled);
            if (!enumerable.Any())
            {
                // Clearing keeps items from an earlier check from staying on screen when nothing
                // is installed now.
                _listItems.Clear();
                _dialogService.ShowGenericMessageBox(ResourceStrings.GetText074());
                return;
            }
            foreach (AddInMenuItemViewModel item in enumerable)
            {
                // Each item is refreshed before SetItems, so the list shows its current checked
                // state.
                item.RefreshChecked();
            }
            SetItems(enumerable);
        }

        /// <summary>
        /// Only AddInMenuItemViewModel selections are triggered. A null or other selection is ignored.
        /// </summary>
        public override void TriggerSelectedItem()
        {
            (_selectedItem as AddInMenuItemViewModel)?.TriggerItem();
        }
    }
}
