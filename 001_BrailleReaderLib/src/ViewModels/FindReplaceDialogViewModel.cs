using BrailleReaderLib.DataTransferObjects;
using BrailleReaderLib.Resources.Strings;
using BrailleReaderLib.Services;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using System;
using System.Threading.Tasks;

namespace BrailleReaderLib.ViewModels
{
    /// <summary>
    /// Class Find/Replace Dialog Content ViewModel
    /// </summary>
    public class FindReplaceDialogViewModel : NavigationAwareViewModel
    {
        /// <summary>
        /// The calling window passes these keys as navigation parameters; each command key must map
        /// to a DelegateCommand that accepts FindReplaceTerms.
        /// </summary>
        public const string WindowTitleParam = "find-replace-window-title-param";
        public const string StateParam = "find-replace-state-param";
        public const string SelectionTextParam = "find-replace-selection-text-param";
        public const string FindNextCommandParam = "find-replace-find-next-command-param";
        public const string FindPreviousCommandParam = "find-replace-find-previous-command-param";
        public const string ReplaceAndFindNextCommandParam = "find-replace-replace-and-find-next-command-param";
        public const string ReplaceAndFindPreviousCommandParam = "find-replace-replace-and-find-previous-command-param";
        public const string ReplaceAllCommandParam = "find-replace-replace-all-command-param";
        public const string ReplaceTextParam = "find-replace-replace-text-param";

        /// <summary>
        /// A record to send the terms of a find and replace back to the parent form
        /// </summary>
        /// <param name="FindText">The text being found</param>
        /// <param name="ReplaceText">The text to replace it with</param>
        public sealed record FindReplaceTerms(string FindText, string ReplaceText);

        /// <see cref="IDialogService"/>
        private readonly IDialogService dialogService;
        private string? windowTitle;
        /// <see cref="DelegateCommand"/>
        private DelegateCommand? commandFindNext;
        private DelegateCommand? commandFindPrevious;
        private DelegateCommand? commandReplaceAndFindNext;
        private DelegateCommand? commandReplaceAndFindPrevious;
        private DelegateCommand? commandReplaceAll;

        /// <summary>
        /// This is true only while OnNavigatedTo applies the navigation parameters.
        /// </summary>
        private bool isLoading = false;
        private readonly DelegateCommand findNextCommand;
        private readonly DelegateCommand findPreviousCommand;
        private readonly DelegateCommand replaceAndFindNextCommand;
        private readonly DelegateCommand replaceAndFindPreviousCommand;
        private readonly DelegateCommand replaceAllCommand;
        private readonly DelegateCommand cancelCommand;
        private string findText = string.Empty;
        private string replaceText = string.Empty;
        /// <summary>
        /// This is the mode used when the caller supplies no state.
        /// </summary>
        private FindReplaceState state = FindReplaceState.EmptyReplace;

        /// <summary>
        /// Constructs a new instance
        /// </summary>
        public FindReplaceDialogViewModel(INavigationService navigationService, IDialogService dialogService) : base(navigationService)
        {
            this.dialogService = dialogService;
            findNextCommand = new DelegateCommand(FindNextAction);
            findPreviousCommand = new DelegateCommand(FindPreviousAction);
            replaceAndFindNextCommand = new DelegateCommand(ReplaceAndFindNextAction);
            replaceAndFindPreviousCommand = new DelegateCommand(ReplaceAndFindPreviousAction);
            replaceAllCommand = new DelegateCommand(ReplaceAllAction);
            cancelCommand = new DelegateCommand(CancelAction);
        }

        /// <summary>
        /// Gets a value indicating what the find field should be set to
        /// </summary>
        public string FindText
        {
            get => findText;
            set
            {
                // The demotion runs only on a real change, so assigning the same text again keeps
                // SelectionReplace.
                // RaiseAndSetIfChanged returns the new value; the old one is read before the call.
                if (findText != RaiseAndSetIfChanged(ref findText, value))
                {
                    // While OnNavigatedTo loads the parameters, a preloaded selection text must
                    // not demote SelectionReplace. Only a user edit after loading switches the
                    // buttons.
                    if (!isLoading)
                    {
                        // If the user has changed the selection text, but didn't update the replacement
                        if (State == FindReplaceState.SelectionReplace)
                            State = FindReplaceState.EmptyReplace;
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating what the replace field should be set to
        /// </summary>
        public string ReplaceText
        {
            get => replaceText;
            set => RaiseAndSetIfChanged(ref replaceText, value);
        }


        /// <summary>
        /// Gets a value indicating what the state of the dialog is, which will affect what buttons are to show in the dialog
        /// </summary>
        public FindReplaceState State
        {
            get => state;
            set
            {
                // Dependent properties are notified on every assignment, even when the state is
                // unchanged, because they all read the state field.
                RaiseAndSetIfChanged(ref state, value);
                OnPropertyChanged(nameof(IsReplaceFieldVisible));
                OnPropertyChanged(nameof(ShowFindButtons));
                OnPropertyChanged(nameof(ShowReplaceAndFindButtons));
                OnPropertyChanged(nameof(ShowReplaceAll));
                OnPropertyChanged(nameof(FocusReplaceField));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the replace field is visible. This is true for all find/replaces except the selection.
        /// </summary>
        public bool IsReplaceFieldVisible => state == FindReplaceState.EmptyReplace || state == FindReplaceState.SelectionReplace;

        /// <summary>
        /// Gets a value indicating whether the Find Previous/Find Next buttons are displayed
        /// </summary>
        public bool ShowFindButtons => state != FindReplaceState.SelectionReplace;

        /// <summary>
        /// Gets a value indicating whether the Replace And Find Previous/Replace And Find Next buttons are displayed
        /// </summary>
        public bool ShowReplaceAndFindButtons => state == FindReplaceState.SelectionReplace;

        /// <summary>
        /// Gets a value indicating whether the Replace All button is shown 
        /// </summary>
        public bool ShowReplaceAll => IsReplaceFieldVisible;

        /// <summary>
        /// Gets a value indicating whether to focus the replace field (some find/replace types the user must select a replace term before continuing)
        /// </summary>
        public bool FocusReplaceField => state == FindReplaceState.SelectionReplace;

        /// <summary>
        /// Gets the caption for the Find field
        /// </summary>
        public static string FindLabel => Strings.FindFieldLabel;

        /// <summary>
        /// Gets the caption for the Replace field
        /// </summary>
        public static string ReplaceFieldLabel => Strings.ReplaceFieldLabel;

        /// <summary>
        /// Gets the caption of the find next button
        /// </summary>
        public static string FindNextLabel => Strings.FindNext;

        /// <summary>
        /// Gets the caption of the find previous button
        /// </summary>
        public static string FindPreviousLabel => Strings.FindPrevious;

        /// <summary>
        /// Gets the caption of the replace and find next button
        /// </summary>
        public static string ReplaceAndFindNextLabel => Strings.ReplaceAndFindNext;

        /// <summary>
        /// Gets the caption of the replace and find previous button
        /// </summary>
        public static string ReplaceAndFindPreviousLabel => Strings.ReplaceAndFindPrevious;

        /// <summary>
        /// Gets the caption of the replace all button
        /// </summary>
        public static string ReplaceAllLabel => Strings.ReplaceAll;

        /// <summary>
        /// Gets the caption of the cancel button
        /// </summary>
        public static string CancelLabel => Strings.Cancel;

        /// <summary>
        /// Gets a value indicating the Find Next command
        /// </summary>
        public DelegateCommand FindNextCommand => findNextCommand;

        /// <summary>
        /// Gets a value indicating the Find Previous command
        /// </summary>
        public DelegateCommand FindPreviousCommand => findPreviousCommand;

        /// <summary>
        /// Gets a value indicating the Replace And Find Next command
        /// </summary>
        public DelegateCommand ReplaceAndFindNextCommand => replaceAndFindNextCommand;

        /// <summary>
        /// Gets a value indicating the Replace And Find Previous command
        /// </summary>
        public DelegateCommand ReplaceAndFindPreviousCommand => replaceAndFindPreviousCommand;

        /// <summary>
        /// Gets a value indicating the Replace All command
        /// </summary>
        public DelegateCommand ReplaceAllCommand => replaceAllCommand;

        /// <summary>
        /// Gets a value indicating the Cancel command
        /// </summary>
        public DelegateCommand CancelCommand => cancelCommand;

        /// <summary>
        /// Called the first time the user navigates to the form
        /// </summary>
        /// <param name="navigationContext">The navigation context that describes the navigation request</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The flag is cleared in the finally block so that an exception while reading
            // parameters cannot leave user edits ignored.
            isLoading = true;
            try
            {
                // This clears the terms from a previous navigation. A missing selection text
                // therefore leaves an empty find field, and every command then returns without
                // closing.
                FindText = string.Empty;
                ReplaceText = string.Empty;

                // When NavigationParameters is null the call is skipped and windowTitle keeps its
                // previous value. The title identifies the dialog to close.
                navigationContext.NavigationParameters?.TryGetValue(WindowTitleParam, out windowTitle);
                // The as cast yields null for a value that is not a DelegateCommand. RunCommand
                // then only logs, and the dialog stays open.
                commandFindNext = navigationContext.NavigationParameters?[FindNextCommandParam] as DelegateCommand;
                commandFindPrevious = navigationContext.NavigationParameters?[FindPreviousCommandParam] as DelegateCommand;
                commandReplaceAndFindNext = navigationContext.NavigationParameters?[ReplaceAndFindNextCommandParam] as DelegateCommand;
                commandReplaceAndFindPrevious = navigationContext.NavigationParameters?[ReplaceAndFindPreviousCommandParam] as DelegateCommand;
                commandReplaceAll = navigationContext.NavigationParameters?[ReplaceAllCommandParam] as DelegateCommand;

                // The local named state shadows the field, so the value must go through the State
                // property for the button notifications to fire. If the parameter is absent, State
                // is not reset and keeps the value from any earlier navigation, or EmptyReplace on
                // a new instance.
                if ((navigationContext.NavigationParameters?.TryGetValue(StateParam, out FindReplaceState state) ?? false))
                {
                    State = state;
                }

                // The local findText shadows the field; the property setter raises the change
                // notification.
                if ((navigationContext.NavigationParameters?.TryGetValue(SelectionTextParam, out string? findText) ?? false))
                {
                    FindText = findText ?? string.Empty;
                }

                if ((navigationContext.NavigationParameters?.TryGetValue(ReplaceTextParam, out string? replaceText) ?? false))
                {
                    ReplaceText = replaceText ?? string.Empty;
                }
            }
            finally
            {
                isLoading = false;
            }
        }

        /// <summary>
        /// Closes the view
        /// </summary>
         public void Close()
        {
            // The close task is discarded, so a failure to close is not observed here.
            _ = dialogService.CloseDialog(windowTitle, false);
        }

        /// <summary>
        /// Executes when the find next command has been invoked
        /// </summary>
        /// <param name="parameter">A parameter associated with the command </param>
        private async void FindNextAction(object parameter)
        {
            // Because this is async void, an exception from closing or from the command goes to
            // the WPF dispatcher rather than back to the caller.
            await RunCommand(commandFindNext);
        }

        private async void FindPreviousAction(object parameter)
        {
            await RunCommand(commandFindPrevious);
        }

        private async void ReplaceAndFindNextAction(object parameter)
        {
            await RunCommand(commandReplaceAndFindNext);
        }


        private async void ReplaceAndFindPreviousAction(object parameter)
        {
            await RunCommand(commandReplaceAndFindPrevious);
        }


        private async void ReplaceAllAction(object parameter)
        {
            await RunCommand(commandReplaceAll);
        }

        private void CancelAction(object parameter)
        {
            Close();
        }

        private async Task RunCommand(DelegateCommand? command)
        {
            if (command == null)
            {
                // If the command is null, we can't send any result back to the calling window.
                NLogger.Debug($"Running find command but command is null with find text {FindText}.");
                return;
            }

            // A find requires a find text.
            if (string.IsNullOrEmpty(FindText))
            {
                return;
            }

            // The dialog closes before the command runs. Execute sits in finally so the calling
            // window still gets the terms if closing throws, and that exception then surfaces
            // after Execute.
            try
            {
                // The dialog is closed first; the result is sent back even if closing fails.
                await dialogService.CloseDialog(windowTitle, false);
            }
            finally
            {
                // The terms are read after the await, so they reflect the fields at that moment.
                // ReplaceText may be empty, including for plain find commands.
                command.Execute(new FindReplaceTerms(FindText, ReplaceText));
            }
        }
    }
}
