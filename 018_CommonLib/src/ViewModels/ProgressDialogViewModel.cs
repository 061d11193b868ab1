/*
 * Drives a progress dialog: callers set a message, pick a determinate or an indeterminate bar,
 * push progress values and can let the user cancel. Every property setter goes through
 * RaiseAndSetIfChanged from the base view model. Setting either bar mode to true forces the other
 * mode off, and each new progress value rewrites the bar text. Cancel only acts when IsCancellable
 * is true; it then cancels the operation token, if there is one, and closes the dialog with a
 * false result.
 */
using System;
using System.Threading;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;

namespace CommonLib.ViewModels
{
    public class ProgressDialogViewModel
        : NavigationAwareViewModel
    {
        protected readonly IDialogService _dialogService;
        /// <summary>
        /// Stays null unless something assigns it, in which case ExecuteCancel skips the cancel and
        /// only closes the dialog.
        /// </summary>
        protected CancellationTokenSource? _operationCts;
        private string? _progressMessage;
        private bool _withProgressBar;
        private bool _withInfiniteProgressBar;
        private string? _progressBarText;
        private bool _showProgressBarText;
        private double _progressBarValue;
        private string? _cancelContent;
        private bool _isCancellable;
        public ProgressDialogViewModel(IDialogService dialogService, INavigationService navigationService)
            : base(navigationService)
        {
            _dialogService = dialogService;
            // The bar text starts as the no-progress string and keeps it until ProgressBarValue is
            // first set, because the zero below is stored directly and not through the setter.
            _progressBarText = strings.NoProgress;
            _showProgressBarText = true;
            _progressBarValue = 0;
        }
        public string? ProgressMessage
        {
            get => _progressMessage;
            set => RaiseAndSetIfChanged(ref _progressMessage, value);
        }
        public bool WithProgressBar
        {
            get => _withProgressBar;
            set
            {
                RaiseAndSetIfChanged(ref _withProgressBar, value, nameof(WithProgressBar));
                // Only a true value clears the other mode: with the infinite bar on, setting this
                // to true switches the infinite bar off, while setting it to false leaves the
                // infinite bar as it is.
                if (value && _withInfiniteProgressBar)
                {
                    RaiseAndSetIfChanged(ref _withInfiniteProgressBar, !value, nameof(WithInfiniteProgressBar));
                }
            }
        }
        public bool WithInfiniteProgressBar
        {
            get => _withInfiniteProgressBar;
            set
            {
                RaiseAndSetIfChanged(ref _withInfiniteProgressBar, value, nameof(WithInfiniteProgressBar));
                if (value && _withProgressBar)
                {
                    RaiseAndSetIfChanged(ref _withProgressBar, !value, nameof(WithProgressBar));
                }
            }
        }
        public string? ProgressBarText
        {
            get => _progressBarText;
            set => RaiseAndSetIfChanged(ref _progressBarText, value);
        }
        public bool ShowProgressBarText
        {
            get => _showProgressBarText;
            set => RaiseAndSetIfChanged(ref _showProgressBarText, value);
        }
        public double ProgressBarValue
        {
            get => _progressBarValue;
            set
            {
                RaiseAndSetIfChanged(ref _progressBarValue, value, nameof(ProgressBarValue));
                // Math.Round uses banker's rounding by default, so 42.6 gives "43" and 42.5 gives
                // "42", each followed by the percentage sign.
                ProgressBarText = $"{Math.Round(value)}{strings.PercentageSign}";
            }
        }
        public string? CancelContent
        {
            get => _cancelContent;
            set => RaiseAndSetIfChanged(ref _cancelContent, value);
        }
        public bool IsCancellable
        {
            get => _isCancellable;
            set => RaiseAndSetIfChanged(ref _isCancellable, value);
        }
        public void Cancel()
        {
            if (!IsCancellable)
            {
                return;
            }
            // Subclasses change what cancelling does by overriding ExecuteCancel; this guard still
            // runs first.
            ExecuteCancel();
        }
        protected virtual void ExecuteCancel()
        {
            _operationCts?.Cancel();
            _dialogService.CloseDialog(false);
        }
    }
}
