using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using CommonLib.Helpers;
using CommonLib.Utils;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Reader;
using FileManagerLib.Services.Interface;

namespace App.Bookshelf
{
    /// <summary>
    ///     Viewmodel that holds the table of contents and which TOC is selected
    /// </summary>
    public sealed partial class HeadingSelectionViewModel : DialogViewModelBase
    {
        private readonly FileManagerLib.Services.Interface.IFileManagerDialogService dialogService;

        private List<HeadingInformation> headings = new List<HeadingInformation>();

        private int selectedIndex;

        public CommonLib.Utils.DelegateCommand OkButtonCommand { get; set; }

        /// <summary>
        ///     Called when dialog receives parameters
        /// </summary>
        /// <param name="context">Provides the parameters</param>
        public override void OnNavigatedTo(NavigationContext context)
        {
            // A missing or wrongly typed parameter keeps the current value: an empty list, and an
            // index of 0 unless set before.
            if (context.NavigationParameters?[StringDecoder.bfz(21327881)] is List<HeadingInformation> list)
                headings = list;

            if (context.NavigationParameters?[StringDecoder.bfz(21327913)] is int index)
                selectedIndex = index;

            if (context.NavigationParameters?[StringDecoder.bfz(21319777)] is CommonLib.Utils.DelegateCommand delegateCommand)
                OkButtonCommand = new CommonLib.Utils.DelegateCommand(async argument => { await dialogService.CloseDialog(false); delegateCommand.Execute(argument); }, null);

            LoadItems();
        }

        private void LoadItems()
        {
            NLogger.Debug($"{StringDecoder.bfz(21324783)}{headings.Count}{StringDecoder.bfz(21324684)}{selectedIndex}");
            // One item is created per heading, in order, so a list position equals the heading's
            // index in headings.
            SetItems(headings.Select((heading) => CreateHeadingItem(heading)));
            // InvokeAsync schedules the action on the dispatcher queue and doesn't wait for execution
            // This is necessary because the dispatcher must first process all items already on the queue (adding items to the list view)
            // before ModelFocus can be called (reliably). 
            DispatcherHelper.Dispatcher.InvokeAsync(FocusSelectedItem, DispatcherPriority.Background);
        }

        private void FocusSelectedItem()
        {
            ViewModelFocus(selectedIndex);
        }

        /// <summary>
        /// Called when ui reveives commands
        /// </summary>
        public override void OnOk()
        {
            // IndexOf returns -1 when SelectedItem is not in the list. That value is still logged
            // and passed to the OK command.
            var index = _listItems.IndexOf(SelectedItem);

            NLogger.Debug($"{StringDecoder.bfz(21323986)}{SelectedItem.Title.DisplayString}{StringDecoder.bfz(21329326)}{index}{StringDecoder.bfz(21323979)}");

            // The index is handed to the caller's command, which the wrapper from OnNavigatedTo
            // runs only after closing the dialog.
            OkButtonCommand?.Execute(index);
            DialogViewModelBase.DispatchOnUiThread();
        }

        /// <summary>
        /// Called when ui reveives commands
        /// </summary>
        public override void OnCancel()
        {
            NLogger.Debug(StringDecoder.bfz(21324007));

            // The close is not awaited. Cancel invokes no callback.
            _ = dialogService.CloseDialog(false);
            DialogViewModelBase.DispatchOnUiThread();
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="dialogService"></param>
        public HeadingSelectionViewModel(INavigationService navigationService, FileManagerLib.Services.Interface.IFileManagerDialogService dialogService) : base(navigationService)
        {
            this.dialogService = dialogService;
            HeaderTitle = UiStrings.IlilI1i111lI;
        }

        /// <summary>
        /// One entry per heading, showing its name.
        /// </summary>
        private static ReaderModeMenuItem CreateHeadingItem(HeadingInformation heading) => new ReaderModeMenuItem(heading.Name);
    }
}
