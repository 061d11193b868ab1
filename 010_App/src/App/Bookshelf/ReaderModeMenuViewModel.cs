/*
 * Shows a dialog listing reader navigation modes passed in through navigation parameters, and
 * focuses the item at the passed selected index. Pressing OK hands the selected item's index to a
 * command that first closes the dialog and then runs the caller's action with that index. Cancel
 * only closes the dialog. The parameters must arrive before CreateListMenu builds the list and
 * queues the focus call.
 */
using CommonLib.Services.Interfaces;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib.Utils;
using CommonLib.Models;
using CommonLib.Helpers;

namespace App.Bookshelf
{
    public sealed class ReaderModeMenuViewModel : DialogViewModelBase
    {

        #region << Constructors/Dtors >>
        public ReaderModeMenuViewModel(INavigationService navigationService, IFileManagerDialogService fileManagerDialogService)
        : base(navigationService)
        {
            this._fileManagerDialogService = fileManagerDialogService;
            // Starts empty so that, if no reader list is passed, CreateListMenu builds an empty
            // menu.
            this._readbackModes = new List<ReaderNavigationMode>();
        }
        #endregion

        #region << Variables >>
        private readonly IFileManagerDialogService _fileManagerDialogService;
        private List<ReaderNavigationMode> _readbackModes;
        private int _selectedReadbackIndex;
        private DelegateCommand? _okButtonCommand;
        #endregion

        #region << Properties >>
        /// <summary>
        /// Gets the OK button command.
        /// </summary>
        public DelegateCommand? OkButtonCommand
        {
            get { return _okButtonCommand; }
            set { _okButtonCommand = value; }
        }
        #endregion

        #region << Methods >>

        /// <summary>
        /// Activate the NavigatedTo change event method, it is invoked from the window holder in order to navigate to a specific element of the navigation context.
        /// </summary>
        /// <param name="navigationContext">Navigation context.</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each parameter is applied only when its value has the expected type. Otherwise the
            // field keeps its current value: the empty list, or index 0.
            if (navigationContext.NavigationParameters?[NavigationParameter.AvailableReaders] is List<ReaderNavigationMode> readbackmodes)
            {
                this._readbackModes = readbackmodes;
            }

            // Navigation context for Readback method selection
            if (navigationContext.NavigationParameters?[NavigationParameter.SelectedReadbackIndex] is int selectedReadbackIndex)
            {
                this._selectedReadbackIndex = selectedReadbackIndex;
            }

            if (navigationContext.NavigationParameters?[NavigationParameter.ActionToTake] is DelegateCommand okAction)
            {
                // Wraps the caller's command: the dialog close is awaited before okAction runs
                // with the same parameter, which is the index sent by OnOk. Without this
                // parameter, OkButtonCommand keeps its earlier value, null at first, and OnOk does
                // nothing.
                OkButtonCommand = new DelegateCommand(async param =>
                {
                    await this._fileManagerDialogService.CloseDialog(false);

                    // take the selected action
                    okAction?.Execute(param);
                });
            }

            CreateListMenu();
        }

        private void CreateListMenu()
        {
            NLogger.Info($"@!selectedReadbackIndex: {this._selectedReadbackIndex}", "ViewModels/Library/Dialogs/ReadbackMethodMenuViewModel.cs");

            // One item per mode, titled by the mode's ToString(), in the same order as
            // _readbackModes.
            SetItems(_readbackModes.Select(readback => new ReaderModeMenuItem(readback.ToString())));

            // Focus is queued at Background priority, so it runs after higher-priority dispatcher
            // work such as rendering the newly set items.
            DispatcherHelper.Dispatcher.InvokeAsync(
                          () => this.ViewModelFocus(_selectedReadbackIndex),
                          System.Windows.Threading.DispatcherPriority.Background);
        }

        /// <summary>
        /// OK button action is activated.
        /// It can be by pressing button or command at the ViewModel.
        /// </summary>
        public override void OnOk()
        {
            // IndexOf gives -1 when SelectedItem is not in the list, and that value reaches the
            // command unchanged.
            var selectedItemIndex = _listItems.IndexOf(SelectedItem);
            NLogger.Debug("Ok button pressed at the message box. Value selected: " + SelectedItem.Title!.DisplayString + " Index: " + selectedItemIndex, "ViewModels/Library/Dialogs/ReadbackMethodMenuViewModel.cs");
            OkButtonCommand?.Execute(selectedItemIndex);
        }

        /// <summary>
        /// Action when closing dialog window.
        /// </summary>
        public override void OnCancel()
        {
            // The close task is discarded, so OnCancel returns without waiting for the dialog to
            // close.
            _ = this._fileManagerDialogService.CloseDialog(false);
        }
        #endregion
    }
}
