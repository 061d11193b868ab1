/*
 * Dialog view model that holds braille text and a cursor position for binding. The text and a
 * caller's command come from navigation parameters. OK runs that command with the command argument
 * and then closes the dialog by its title. Cancel closes through the overload that takes no title.
 * The text is cleared when the dialog is navigated away from, but the cursor is not.
 */
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;

namespace CommonLib.ViewModels
{
    public class NativeBrailleDialogViewModel : NavigationAwareViewModel
    {
        private readonly IDialogService _dialogService;
        private string _windowTitle;

        public const string GetBrailleContentParam = "get-braille-content-param";
        public const string WindowTitleParam = "window-title-param";
        public const string BrailleContentParam = "braille-content-param";

        /// <summary>
        /// Protected so subclasses can set the field directly without raising a property change.
        /// </summary>
        protected string _nativeBrailleContent = string.Empty;
        /// <summary>
        /// Nothing in this class sets the cursor from navigation parameters. It changes only
        /// through CursorPosition.
        /// </summary>
        protected int _cursorPosition;

        public NativeBrailleDialogViewModel(INavigationService navigationService, IDialogService dialogService)
            : base(navigationService)
        {
            _dialogService = dialogService;
            OKButtonCommand = new DelegateCommand(ExecuteOKButtonCommand, null);
            CancelButtonCommand = new DelegateCommand(ExecuteCancelButtonCommand, null);
        }

        public DelegateCommand OKButtonCommand { get; set; }
        public DelegateCommand CancelButtonCommand { get; set; }
        public DelegateCommand GetBrailleContentCommand { get; set; }

        public string NativeBrailleContent
        {
            get { return _nativeBrailleContent; }
            set
            {
                _nativeBrailleContent = value;
                OnPropertyChanged(nameof(NativeBrailleContent));
            }
        }
        public int CursorPosition
        {
            get { return _cursorPosition; }
            set
            {
                _cursorPosition = value;
                OnPropertyChanged(nameof(CursorPosition));
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each parameter is applied only when it is present and of the expected type.
            // Otherwise the value from an earlier navigation, such as an old
            // GetBrailleContentCommand, is kept.
            if (navigationContext.NavigationParameters?[GetBrailleContentParam] is DelegateCommand command)
            {
                GetBrailleContentCommand = command;
            }

            if (navigationContext.NavigationParameters?[WindowTitleParam] is string windowsTitle)
            {
                _windowTitle = windowsTitle;
            }

            if (navigationContext.NavigationParameters?[BrailleContentParam] is string brailleContent)
            {
                NativeBrailleContent = brailleContent;
            }

        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {

            // Clears the text so the next opening shows old content only if BrailleContentParam is
            // passed again. CursorPosition keeps its value.
            NativeBrailleContent = string.Empty;
        }

        private void ExecuteOKButtonCommand(object obj)
        {
            // The caller's command runs before the close. If it throws, CloseDialog is not
            // reached.
            GetBrailleContentCommand?.Execute(obj);
            _dialogService.CloseDialog(_windowTitle, false);
        }
        private void ExecuteCancelButtonCommand(object o)
        {
            // Unlike OK, this close passes no window title.
            _dialogService.CloseDialog(false);
        }
    }
}
