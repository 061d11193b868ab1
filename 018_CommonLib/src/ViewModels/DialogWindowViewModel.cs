using CommonLib.Services.Interfaces;

namespace CommonLib.ViewModels;

/// <summary>
/// Base view model for dialog windows. Provides cancellation support for dialogs
/// that run long-running operations and can be aborted by the user.
/// </summary>
public class DialogWindowViewModel : NavigationAwareViewModel
{
    /// <summary>
    /// Cancellation token source used to cancel ongoing operations in the dialog window.
    /// </summary>
    protected CancellationTokenSource? _cts;

    /// <summary>
    /// Initializes the dialog with the required navigation service.
    /// </summary>
    public DialogWindowViewModel(INavigationService navigationService)
        : base(navigationService)
    {
    }

    /// <summary>
    /// Cancels any ongoing operation in this dialog window.
    /// </summary>
    public void Cancel()
    {
        // Does nothing when no operation has created _cts. Cancel only signals the token, so the
        // running work must observe it to stop.
        _cts?.Cancel();
    }
}
