/*
 * Opens the global menu panel dialog once per Start/Teardown cycle and refreshes its checked state
 * each time it is shown again. Start creates the dialog and hooks visibility changes. The creation
 * callback hides and reshows the window on first show, then focuses the view model. Both handlers
 * share isFirstShow, and Teardown closes the dialog and unhooks it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

using App.Menus;

using Zaltaria.NLogger;

/// <summary>
/// Shows the global menu panel dialog and refreshes its checked state whenever it becomes visible again.
/// </summary>
internal static class PanelRevealController
{
    private static Window? panelWindow;
    private static bool isInitialized = false;
    private static bool isFirstShow = true;

    public static void Start()
    {
        if (isInitialized) return;

        NLogger.Info(nameof(Start), nameof(PanelRevealController), 22);
        
        isInitialized = true;
        // Reset so that a Start after Teardown repeats the first-show hide/show cycle.
        isFirstShow = true;

        panelWindow = DialogWindowFactory.CreateDialog(typeof(GlobalMenuPanelViewModel), ResourceStrings.GetText081(), 3, 79, OnPanelWindowCreated);

        panelWindow.IsVisibleChanged += OnPanelWindowVisibilityChanged;
    }

    private static void OnPanelWindowVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Visibility changes before isFirstShow is cleared skip the refresh.
        if (e.NewValue is true && !isFirstShow && panelWindow?.DataContext is GlobalMenuPanelViewModel panelViewModel)
        {
            panelViewModel.RefreshCheckedState();
        }
    }

    private static async void OnPanelWindowCreated(Window window)
    {
        if (window.DataContext is GlobalMenuPanelViewModel panelViewModel)
        {
            if (isFirstShow)
            {
                await Task.Delay(50);
                window.Hide();
                await Task.Delay(100); // Small delay to ensure window is hidden before showing again
                // Cleared before Show, so this reshow itself triggers RefreshCheckedState.
                isFirstShow = false;
                window.Show();
                window.Activate();
            }
            panelViewModel.ViewModelFocus();
        }
    }

    /// <summary>
    /// used to clean up the handler registration
    /// </summary>
    public static void Teardown()
    {
        if (!isInitialized) return;

        NLogger.Info(nameof(Teardown), nameof(PanelRevealController), 71);
        
        DialogWindowFactory.CloseDialog(panelWindow);
        if (panelWindow != null)
        {
            // Unhook the handler before dropping the reference, so a later Start subscribes only
            // the new window.
            panelWindow.IsVisibleChanged -= OnPanelWindowVisibilityChanged;
            panelWindow = null;
        }

        isInitialized = false;
    }
}
