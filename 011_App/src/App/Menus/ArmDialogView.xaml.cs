/*
 * A list menu view bound to an UpdateMenuViewModel that starts an update check when it becomes
 * visible with an empty list, and triggers the selected item when Enter is pressed. The very first
 * visibility change is ignored. Later changes to visible queue the check on the dispatcher.
 */
using CommonLib.Services.Interfaces;
using CommonLib.Views;
using System.Linq;
using System.Windows.Input;

namespace App.Menus
{
    /// <summary>
    /// View for voice selection dialog
    /// </summary>
    public sealed class ArmDialogView : CommonLib.Views.BaseMenuListView
    {
        private bool isFirstVisibilityChange = true;
        public ArmDialogView()
        {
            IsVisibleChanged += OnIsVisibleChanged;
            ContainerHorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
        }
        private UpdateMenuViewModel? ViewModel => DataContext as UpdateMenuViewModel;
        private void OnIsVisibleChanged(object? sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The first visibility change only clears the flag, so no update check ever runs on
            // it.
            if (isFirstVisibilityChange)
            {
                isFirstVisibilityChange = false;
                return;
            }
            if ((bool)e.NewValue && ViewModel is not null 
                && !ViewModel.ListItems.Any())
            {
                // The check is queued on the dispatcher, not run inside the visibility handler.
                CommonLib.Helpers.DispatcherHelper.Dispatcher.BeginInvoke(CheckForUpdates);
            }
        }
        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Base key handling runs before Enter is handled here.
            base.OnKeyDown(sender, e);
            if (e.Key == Key.Enter)
            {
                ViewModel?.TriggerSelectedItem();
            }
        }
        private void CheckForUpdates()
        {
            ViewModel.OnCheckForUpdatesCommand?.Execute(null);
        }
    }
}
