using System;
using System.Threading.Tasks;
using System.Windows;

using App.Menus;

using Zaltaria.NLogger;

/// <summary>
/// Shows the window switcher dialog and refreshes its items whenever it becomes visible again.
/// </summary>
internal static class WindowRevealController
{
    private static Window? mainWin;
    /// <summary>
    /// Start and Teardown both check this flag, so repeat calls to either are ignored until the
    /// other one has run.
    /// </summary>
    private static bool isInitialized = false;
    private static bool isFirstShow = true;

    public static void Start()
    {
        if (isInitialized) return;

        NLogger.Info(nameof(Start), nameof(WindowRevealController), 22);
        
        isInitialized = true;
        // Reset so a dialog created again after Teardown also gets the hide-and-show pass.
        isFirstShow = true;

        mainWin = DialogWindowFactory.CreateDialog(typeof(WindowSwitcherViewModel), ResourceStrings.GetText014(), 2, 123, OnWindowCreated);

        mainWin.IsVisibleChanged += OnWindowVisibilityChanged;
    }

    private static async void OnWindowCreated(Window window)
    {
        if (window.DataContext is WindowSwitcherViewModel switcherViewModel && isFirstShow)
        {
            await Task.Delay(50);
            window.Hide();
            await Task.Delay(100); // Small delay to ensure window is hidden before showing again
            // Cleared before Show, so this reshow counts as a reappearance and refreshes the
            // items. The Hide above reports false and is ignored.
            isFirstShow = false;
            window.Show();
            window.Activate();
            switcherViewModel.ViewModelFocus();
        }
    }

    /// <summary>
    /// Does nothing until the first-show pass has cleared isFirstShow.
    /// </summary>
    private static void OnWindowVisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // When window becomes visible again, refresh the listed items
        if (e.NewValue is true && !isFirstShow && mainWin?.DataContext is WindowSwitcherViewModel switcherViewModel)
        {
            switcherViewModel.RefreshItems();
        }
    }

    /// <summary>
    /// used to clean up the handler registration
    /// </summary>
    public static void Teardown()
    {
        if (!isInitialized) return;

        NLogger.Info(nameof(Teardown), nameof(WindowRevealController), 67);
        
        DialogWindowFactory.CloseDialog(mainWin);
        if (mainWin != null)
        {
            mainWin.IsVisibleChanged -= OnWindowVisibilityChanged;
            mainWin = null;
        }

        isInitialized = false;
    }
}
