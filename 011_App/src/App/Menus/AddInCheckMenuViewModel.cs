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

        private readonly IEnumerable<AddInMenuItem> _addIns;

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
            AddInMenuItem managedCheck = new AddInMenuItem(dialogService, new ManagedAddInCheck());
            AddInMenuItem unmanagedCheck = new AddInMenuItem(dialogService, new UnmanagedAddInCheck());
            AddInMenuItem pendingCheck = new AddInMenuItem(dialogService, new PendingAddInCheck());
            AddInMenuItem defaultCheck = new AddInMenuItem(dialogService, new DefaultAddInCheck());
            _addIns = new ReadOnlyItems<AddInMenuItem>(new AddInMenuItem[4] { managedCheck, unmanagedCheck, pendingCheck, defaultCheck });
        }

        /// <summary>
        /// The four checks are fixed at construction and kept in this order. Only the installed
        /// ones become list items.
        /// </summary>
        public void CheckAddIns()
        {
            // Where is deferred, so the filter runs again on each enumeration: Any, the loop and
            // SetItems.
            IEnumerable<AddInMenuItem> enumerable = _addIns.Where((AddInMenuItem addIn) => addIn.IsAddInIsntalled);
            if (!enumerable.Any())
            {
                // Clearing the list means results from an earlier check are not left showing when
                // nothing is installed.
                _listItems.Clear();
                _dialogService.ShowGenericMessageBox(ResourceStrings.GetText074());
                return;
            }
            foreach (AddInMenuItem item in enumerable)
            {
                item.RefreshChecked();
            }
            SetItems(enumerable);
        }

        /// <summary>
        /// Only AddInMenuItem selections are triggered. A null or other selection is ignored.
        /// </summary>
        public override void TriggerSelectedItem()
        {
            (_selectedItem as AddInMenuItem)?.TriggerItem();
        }
    }
}
