using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using Zaltaria.NLogger;

namespace CommonLib.ViewModels;

/// <summary>
/// Base view model for the expression editor screen, which allows composing and editing
/// native Braille expressions. Inherits from <see cref="NativeBrailleDialogViewModel"/>
/// and adds symbol browser integration.
/// </summary>
public class ExpressionEditorViewModel : NativeBrailleDialogViewModel
{
    /// <summary>
    /// Dialog service used to open the symbol browser window.
    /// </summary>
    protected readonly IDialogService _dialogService;

    /// <summary>
    /// Initializes the expression editor with the required services.
    /// </summary>
    public ExpressionEditorViewModel(
        INavigationService navigationService,
        IDialogService dialogService)
        : base(navigationService, dialogService)
    {
        _dialogService = dialogService;
    }

    /// <summary>
    /// Opens the symbol browser dialog and inserts the selected BRF code into the Braille content
    /// at the specified cursor position.
    /// </summary>
    public virtual void BrowseInsertSymbol(int cursorPosition, Type? viewModelType = null)
    {
        // Set only if the dialog calls the close action. It stays null when the dialog closes any
        // other way.
        object result = null;
        // The null check below relies on ShowDialog returning only after the dialog has closed.
        _dialogService.ShowDialog(
            viewModelType is not null ? viewModelType : typeof(SymbolBrowserViewModel),
                Resources.strings.SymbolTableBrowser,
            new NavigationParameters { { SymbolBrowserViewModel.GetBrailleSymbolParam, new DelegateCommand(arg => result = arg) } });

        // Null means nothing was chosen, so the content and the cursor stay unchanged.
        if (result is null) return;

        try
        {
            var toInsert = result.ToString();
            // cursorPosition must lie between 0 and the content length. Example: inserting a
            // 2-character code at position 4 moves the cursor to 6.
            NativeBrailleContent = NativeBrailleContent.Insert(cursorPosition, toInsert);
            // Adjust the cursor position to the end of the inserted code.
            CursorPosition = cursorPosition + toInsert.Length;
        }
        catch (FormatException ex)
        {
            NLogger.Error("BrowseInsertSymbol", ex, nameof(BrowseInsertSymbol));
            _dialogService.ShowGenericMessageBox(Resources.strings.ExpressionWrongFormat);
        }
    }
}
