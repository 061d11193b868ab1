/*
 * Shows braille symbols read from an embedded text resource, which is chosen by the current math
 * code. The chosen symbol goes back through a command the caller supplies. OnNavigatedTo stores
 * that command before filling the list, so it is set before any item can be triggered. Triggering
 * a line that contains a non-breaking space sends the text after that space to the command and
 * closes the dialog. A line without one only moves the selection to the last line with the same
 * text. OnNavigatedFrom clears the stored symbol.
 */
using CommonLib.Constants;
using CommonLib.Models;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CommonLib.ViewModels
{
    public class SymbolBrowserViewModel : AbstractBaseMenuViewModel
    {
        /// <summary>
        /// This navigation parameter key carries the command that receives the selected symbol
        /// string.
        /// </summary>
        public const string GetBrailleSymbolParam = "get-braille-symbol-param";
        protected readonly IDialogService _dialogService;

        private string _brailleSymbol = string.Empty;
        private DelegateCommand _getBrailleSymbolCommand;

        public SymbolBrowserViewModel(INavigationService navigationService, IDialogService dialogService)
            : base(navigationService)
        {
            _dialogService = dialogService;
        }

        public string BrailleSymbol
        {
            get => _brailleSymbol;
            set
            {
                _brailleSymbol = value;
                OnPropertyChanged(nameof(BrailleSymbol));
            }
        }

        public DelegateCommand GetBrailleSymbolCommand
        {
            get => _getBrailleSymbolCommand;
            set => _getBrailleSymbolCommand = value;
        }

        private void FillListBox()
        {
            string resourceName;
            // The CMN lowercase and UEB math lowercase codes have their own files; UEB math and
            // any unlisted code fall back to ueb.txt.
            switch (MathCodeConstants.CurrentMathCode)
            {
                case MathCodeConstants.BRAILLE_CMN_LOWERCASE:
                    resourceName = "CommonLib.Resources.BrailleSymbols.com.txt";
                    break;
                case MathCodeConstants.BRAILLE_UEB_MATH_LOWERCASE:
                    resourceName = "CommonLib.Resources.BrailleSymbols.ueb-math.txt";
                    break;
                case MathCodeConstants.BRAILLE_UEB_MATH:
                default:
                    resourceName = "CommonLib.Resources.BrailleSymbols.ueb.txt";
                    break;
            }

            using Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            string line;
            using StreamReader file = new StreamReader(stream);
            // The list is cleared before reading, so opening the browser again does not append a
            // second copy of the symbols.
            ListItems.Clear();
            while ((line = file.ReadLine()) != null)
            {
                // Blank lines are skipped, and each other line becomes one item whose title is the
                // whole line.
                if (line != string.Empty)
                {
                    AddItem(new SymbolLineViewModel(line));
                }
            }

            // The resource must hold at least one non-blank line, because First throws on an empty
            // list.
            SelectedItem = ListItems.First();
            ListItemsFocusCommand?.Execute(null);
        }

        public override void TriggerSelectedItem()
        {
            if (_selectedItem is SymbolLineViewModel selectedLine)
            {
                string candidateWithCodePoint = selectedLine.Title.DisplayString;
                int indexOfCodePoint = candidateWithCodePoint.IndexOf("\u00A0");
                if (indexOfCodePoint == -1)
                {
                    // Selection moves to the last item whose text equals this one, and that item's
                    // index is passed to the focus command.
                    AbstractBaseMenuItemViewModel correctItem = ListItems.Last(abm => abm.Title.DisplayString == candidateWithCodePoint);
                    SelectedItem = correctItem;
                    ListItemsFocusCommand?.Execute(_listItems.IndexOf(correctItem));
                }
                else
                {
                    string bs = candidateWithCodePoint.Substring(indexOfCodePoint + 1);

                    // The property is set before the command runs, so bound views and the command
                    // see the same string.
                    this.BrailleSymbol = bs;
                    this.GetBrailleSymbolCommand?.Execute(this.BrailleSymbol);
                    this.ExitSymbolSelectorDialog();
                }
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.NavigationParameters?[SymbolBrowserViewModel.GetBrailleSymbolParam] is DelegateCommand
                command)
            {
                GetBrailleSymbolCommand = command;
            }

            this.FillListBox();
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Clearing here stops the next opening from starting with the previous symbol.
            this.BrailleSymbol = string.Empty;
        }

        /// <summary>
        /// Because this is async void, callers cannot await the close or catch its exceptions. The
        /// dialog is identified by the SymbolTableBrowser resource string.
        /// </summary>
        public async void ExitSymbolSelectorDialog()
        {
            await this._dialogService.CloseDialog(strings.SymbolTableBrowser);
        }
    }
}
