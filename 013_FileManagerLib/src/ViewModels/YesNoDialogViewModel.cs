/*
 * Backs a yes/no dialog whose title, message, icon, default result and result callback arrive as
 * navigation parameters. OnNavigatedTo copies each parameter that is present into properties the
 * view binds to. The Yes and No commands pass the matching result to the stored callback, then ask
 * the dialog service to close the dialog registered under this title. Before OnNavigatedTo has
 * supplied a callback, the buttons only close the dialog.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CommonLib.Extensions;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;

namespace FileManagerLib.ViewModels
{
    public class YesNoDialogViewModel : NavigationAwareViewModel
    {
        #region Fields
        private readonly IFileManagerDialogService _dialogService;
        DelegateCommand _yesButtonCommand;
        DelegateCommand _noButtonCommand;

        /// <summary>
        /// Parameter keys a caller uses when navigating to this dialog; the values must have the
        /// types read in OnNavigatedTo.
        /// </summary>
        public const string TitleParam = "title-param";
        public const string MessageParam = "message-param";
        public const string MessageBoxImageParam = "message-box-image-param";
        public const string MessageBoxDefaultResult = "message-box-default-result";
        public const string GetMessageBoxResultParam = "get-message-box-result-param";

        private Action<MessageBoxResult> _getMessageBoxResultCallback;

        /// <summary>
        /// Stays Yes unless the default-result parameter supplies another value.
        /// </summary>
        private MessageBoxResult _messageBoxResult = MessageBoxResult.Yes;
        private ImageSource _messageImage = null;
        private string _title = string.Empty;
        private string _message = string.Empty;
        #endregion Fields

        #region Property

        public DelegateCommand YesButtonCommand
        {
            get => _yesButtonCommand;
            set
            {
                _yesButtonCommand = value;
            }
        }

        public DelegateCommand NoButtonCommand
        {
            get
            {
                return _noButtonCommand;
            }
            set
            {
                _noButtonCommand = value;
            }
        }

        public MessageBoxResult MessageBoxResult { get => _messageBoxResult; set => _messageBoxResult = value; }
        public ImageSource MessageImage { get => _messageImage; set => RaiseAndSetIfChanged(ref _messageImage, value); }
        public string Title { get => _title; set => RaiseAndSetIfChanged(ref _title, value); }
        public string Message { get => _message; set => RaiseAndSetIfChanged(ref _message, value); }
        #endregion Property

        #region Constructors
        public YesNoDialogViewModel(IFileManagerDialogService dialogService, INavigationService navigationService) : base(navigationService)
        {
            _dialogService = dialogService;
            YesButtonCommand = new DelegateCommand(YesButton);
            NoButtonCommand = new DelegateCommand(NoButton);
        }
        #endregion Constructors

        #region Methods

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // A missing or empty title leaves the previous value, initially an empty string; the
            // message is handled the same way.
            if ((navigationContext.NavigationParameters?.TryGetValue<string>(TitleParam, out string message) ?? false) && !string.IsNullOrEmpty(message))
            {
                Title = message;
            }

            if ((navigationContext.NavigationParameters?.TryGetValue<string>(MessageParam, out string messageBoxMessage) ?? false) && !string.IsNullOrEmpty(messageBoxMessage))
            {
                Message = messageBoxMessage;
            }
            // An absent image or MessageBoxImage.None leaves MessageImage null, so no icon is
            // shown.
            if ((navigationContext.NavigationParameters?.TryGetValue(MessageBoxImageParam, out MessageBoxImage? messageBoxImage) ?? false) && messageBoxImage.HasValue && messageBoxImage != MessageBoxImage.None)
            {
                MessageImage = IconLocator.MessageBoxImageToIcon(messageBoxImage.Value).ToImageSource();
            }

            if ((navigationContext.NavigationParameters?.TryGetValue(MessageBoxDefaultResult, out MessageBoxResult? messageBoxResult) ?? false) && messageBoxResult.HasValue)
            {
                MessageBoxResult = messageBoxResult.Value;
            }

            //Closing callback result
            navigationContext.NavigationParameters?.TryGetValue(GetMessageBoxResultParam, out _getMessageBoxResultCallback);
        }

        private void YesButton(object obj)
        {
            // The result is reported before the dialog closes; the dialog service identifies the
            // dialog by its title string.
            _getMessageBoxResultCallback?.Invoke(MessageBoxResult.Yes);
            _dialogService.CloseDialog(_title);
        }

        private void NoButton(object obj)
        {
            _getMessageBoxResultCallback?.Invoke(MessageBoxResult.No);
            _dialogService.CloseDialog(_title);
        }
        #endregion Methods
    }
}
