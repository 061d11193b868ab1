/*
 * Adds a find-previous action next to find-next in the search dialog. On navigation it clears the
 * text, takes the next and previous commands from the navigation parameters, and wraps each one in
 * a button command. The previous button is shown only when a previous command was passed. Finding
 * previous closes the dialog first and then runs the stored command.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace CommonLib.ViewModels
{
    public class SearchNavigateItemViewModel : SearchItemViewModel
    {
        public const string SearchNextParam = "search-next-param";
        public const string SearchPreviousParam = "search-previous-param";

        private DelegateCommand _findPreviousCommand;

        public SearchNavigateItemViewModel(INavigationService navigationService, IDialogService dialogService)
            : base(navigationService, dialogService)
        {
            OkLabel = Resources.strings.FindNextLabel;
        }

        public DelegateCommand FindPreviousCommand
        {
            get => _findPreviousCommand;
            set => _findPreviousCommand = value;
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            TextContent = String.Empty;
            // A null parameter set, or a value that is not a DelegateCommand, skips this branch
            // and leaves the earlier commands in place.
            if (navigationContext.NavigationParameters?[SearchNavigateItemViewModel.SearchNextParam] is DelegateCommand nextCommand)
            {
                OkCommand = nextCommand;
                OkButtonCommand = new DelegateCommand(async o => await ExecuteSearch(o));
            }
            if (navigationContext.NavigationParameters?[SearchNavigateItemViewModel.SearchPreviousParam] is DelegateCommand previousCommand)
            {
                FindPreviousCommand = previousCommand;
                FindPreviousButtonCommand = new DelegateCommand(async o => await ExecuteFind(o));
                // Nothing in this method sets the button back to hidden.
                IsPreviousVisible = Visibility.Visible;
            }
        }

        private async Task ExecuteFind(object o)
        {
            try
            {
                await _dialogService.CloseDialog();
            }
            finally
            {
                // This sits in finally so the previous search still runs if closing the dialog
                // throws; the exception is raised again after the command runs.
                FindPreviousCommand?.Execute(o);
            }
        }
    }
}
