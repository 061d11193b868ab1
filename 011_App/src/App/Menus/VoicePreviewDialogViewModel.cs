/*
 * A view model for a dialog that previews a sample voice file. On navigation it takes a source URL
 * and a close message from the parameters, but only when the values are strings. It offers two
 * ways to close: CloseWithResult passes the stored message with false, while the command closes
 * with false and no message.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using UpdateLib.Models.Acapela;

namespace App.Menus
{
    /// <summary>
    /// ViewModel for sample voice file preview dialog.
    /// </summary>
    public sealed class VoicePreviewDialogViewModel : NavigationAwareViewModel
    {
        private readonly IDialogService dialogService;

        #region Properties and Commands
        public DelegateCommand CloseWindowCommand { get; init; }
        /// <summary>
        /// URL to sample voice file
        /// </summary>
        public string? SourceUrl
        {
            get => sourceUrl;
            set
            {
                sourceUrl = value;
                // Raises a change notification so a bound view can pick up the new URL.
                OnPropertyChanged(StringResources.GetString(-611976713));
            }
        }
        #endregion Properties and Commands

        private string? closeMessage;
        private string? sourceUrl;
        public VoicePreviewDialogViewModel(INavigationService navigationService, IDialogService dialogService)
            : base(navigationService)
        {
            this.dialogService = dialogService;
            CloseWindowCommand = new DelegateCommand(CloseWindow);
        }
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Each value is used only if it is a string; otherwise the current value stays.
            if (navigationContext.NavigationParameters?[StringResources.GetString(-611975899)] 
                is string url)
            {
                SourceUrl = url;
            }
            if (navigationContext.NavigationParameters?[StringResources.GetString(-611976729)] 
                is string message)
            {
                closeMessage = message;
            }
        }
        /// <summary>
        /// Closes view without confirming choice, returning false as result.
        /// </summary>
        public void CloseWithResult() => dialogService.CloseDialog(closeMessage, false);
        /// <summary>
        /// Unlike CloseWithResult, this path passes no close message.
        /// </summary>
        private void CloseWindow(object? parameter) => dialogService.CloseDialog(false);
    }
}
