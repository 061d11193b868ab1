/*
 * A text-entry dialog for search queries that gets its OK and cancel callbacks through navigation
 * parameters. On navigation it clears the text, then fills it with the current search if one was
 * passed. Each callback it receives is wrapped in a button command that first closes the dialog
 * and then runs the callback.
 */
using System.Threading.Tasks;
using CommonLib.Models;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;

namespace CommonLib.ViewModels
{
    public class SearchItemViewModel
        : GenericTextEntryItemViewModel
    {
        public const string SearchParam = "search-param";
        public const string CancelParam = "cancel-param";
        public const string CurrentSearchParam = "current-search-param";

        public SearchItemViewModel(INavigationService navigationService, IDialogService dialogService)
            : base(navigationService, dialogService)
        {
            OkLabel = strings.Search;
        }

        private DelegateCommand? _cancelCommand;
        public DelegateCommand? CancelCommand
        {
            get => _cancelCommand;
            set => _cancelCommand = value;
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Cleared first so that text from an earlier use does not carry over when no current
            // search is passed.
            TextContent = string.Empty;
            if (navigationContext.NavigationParameters?[SearchParam] is DelegateCommand okCallback)
            {
                OkCommand = okCallback;
                // The button command's parameter p is passed on to the caller's command as the
                // search query. If no search parameter is given, the base OkButtonCommand is left
                // unchanged.
                OkButtonCommand = new DelegateCommand(async (object p) => await ExecuteSearch(p));
            }
            if (navigationContext.NavigationParameters?[CancelParam] is DelegateCommand cancelCallback)
            {
                CancelCommand = cancelCallback;
                CancelButtonCommand = new DelegateCommand(async (object p) => await CancelSearch());
            }
            if (navigationContext.NavigationParameters?[CurrentSearchParam] is string currentSearch)
            {
                TextContent = currentSearch;
            }
        }

        protected async Task ExecuteSearch(object searchQuery)
        {
            try
            {
                // The finally block runs the callback even if closing the dialog throws; that
                // exception still propagates after the callback runs.
                await _dialogService.CloseDialog(false);
            }
            finally
            {
                OkCommand?.Execute(searchQuery);
            }
        }

        protected async Task CancelSearch()
        {
            try
            {
                await _dialogService.CloseDialog(false);
            }
            finally
            {
                // The cancel callback always gets a null parameter.
                CancelCommand?.Execute(null);
            }
        }
    }
}
