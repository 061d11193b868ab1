using System.Diagnostics.CodeAnalysis;
using CommonLib.Services.Interfaces;

namespace CommonLib.ViewModels;

/// <summary>
/// Base view model for the main window in the application, providing navigation and focus management capabilities.
/// </summary>
public abstract class AbstractBaseMainWindowViewModel : NavigationAwareViewModel
{
    /// <summary>
    /// The currently active child view model displayed in the main window.
    /// </summary>
    protected AbstractBaseViewModel _viewModel;

    /// <summary>
    /// Initializes the view model with a navigation service for page transitions.
    /// </summary>
    public AbstractBaseMainWindowViewModel(INavigationService navigationService)
        : base(navigationService)
    {
    }

    /// <summary>
    /// Gets or sets the currently active child view model. Setting this property notifies the view of the change
    /// so it can render the appropriate content.
    /// </summary>
    public AbstractBaseViewModel ViewModel
    {
        get => _viewModel;
        set
        {
            // Notifies even when the same view model is assigned again, so the view always
            // re-renders the content.
            _viewModel = value;
            OnPropertyChanged(nameof(ViewModel));
        }
    }

    /// <summary>
    /// Restores focus to the current child view model when the main window becomes active.
    /// </summary>
    public void MainWindowActivated()
    {
        // Null until a child view model is assigned, in which case activation does nothing. The
        // child decides which of its controls takes focus.
        _viewModel?.ViewModelFocus();
    }

}
