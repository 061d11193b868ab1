/*
 * Backs a dialog that shows and edits one text value. Each time it is navigated to, it clears the
 * text and then reads a caller's confirm command, the window title and optional starting text from
 * the navigation parameters. OK runs the caller's command and then closes the dialog named by that
 * title, even if the command throws. Cancel only closes the dialog.
 */
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace CommonLib.ViewModels
{
    public class GenericTextEntryItemViewModel : NavigationAwareViewModel
    {
        /// <summary>
        /// Passed to CloseDialog so the dialog service knows which window to close. It stays null
        /// until a navigation supplies WindowTitleParam.
        /// </summary>
        private string _windowsTitle;
        public readonly IDialogService _dialogService;
        private string _okLabel = String.Empty;
        private string _textContent = string.Empty;

        public DelegateCommand OkCommand { get; set; }
        /// <summary>
        /// These keys are looked up in OnNavigatedTo, so callers must build their
        /// NavigationParameters with these same strings.
        /// </summary>
        public const string ConfirmParam = "confirm-param";
        public const string WindowTitleParam = "window-title-param";
        public const string TextContentParam = "text-content-param";

        private Visibility _isPreviousVisible = Visibility.Collapsed;
        public GenericTextEntryItemViewModel(INavigationService navigationService, IDialogService dialogService) : base(navigationService)
        {
            OkLabel = CommonLib.Resources.strings.OkLabel;
            _dialogService = dialogService;
            CancelButtonCommand = new DelegateCommand(ExecuteCancelButtonCommand, null);
        }

        public string OkLabel
        {
            get { return _okLabel; }
            set
            {
                _okLabel = value;
                OnPropertyChanged(nameof(OkLabel));
            }
        }

        public static string PreviousLabel => Resources.strings.FindPreviousLabel;
        public static string CancelLabel => Resources.strings.Cancel;

        public DelegateCommand OkButtonCommand { get; set; }
        public DelegateCommand CancelButtonCommand { get; set; }
        public DelegateCommand FindPreviousButtonCommand { get; set; }


        public string TextContent
        {
            get => _textContent;
            set
            {
                // Raises a notification only when the text really changes, so setting the same
                // value again does nothing.
                if (_textContent != value)
                {
                    _textContent = value;
                    OnPropertyChanged(nameof(TextContent));
                }
            }
        }


        public Visibility IsPreviousVisible
        {
            get => _isPreviousVisible;
            set
            {
                if (_isPreviousVisible != value)
                {
                    {
                        _isPreviousVisible = value;
                        OnPropertyChanged(nameof(IsPreviousVisible));
                    }
                }
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Cleared before the parameters are read, so a dialog reopened without
            // TextContentParam starts empty instead of showing the last text.
            TextContent = string.Empty;

            if (navigationContext.NavigationParameters?[ConfirmParam] is DelegateCommand okCommand)
            {
                OkCommand = okCommand;
                // OkButtonCommand is created only when a DelegateCommand is passed. Otherwise it
                // keeps its earlier value, which is null on the first navigation.
                OkButtonCommand = new DelegateCommand(ExecuteOkCommand, null);
            }
            if (navigationContext.NavigationParameters?[WindowTitleParam] is string windowTitle)
            {
                _windowsTitle = windowTitle;
            }

            if (navigationContext.NavigationParameters?[TextContentParam] is string contentParam)
            {
                TextContent = contentParam;
            }
        }

        /// <summary>
        /// Links the command callback to the awaitable handler so closing the dialog can be
        /// awaited.
        /// </summary>
        private async void ExecuteOkCommand(object o)
        {
            await OnExecuteOkCommand(o);
        }

        private async Task OnExecuteOkCommand(object o)
        {
            try
            {
                OkCommand?.Execute(o);
            }
            finally
            {
                // Because this is in finally, the dialog still closes when the caller's command
                // throws. The exception then goes on after the close.
                await _dialogService.CloseDialog(_windowsTitle, false);
            }
        }

        private void ExecuteCancelButtonCommand(object obj)
        {
            // Closes without running OkCommand, and does not wait for the close to finish.
            _dialogService.CloseDialog(_windowsTitle, false);
        }
    }
}
