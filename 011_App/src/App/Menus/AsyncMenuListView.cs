/*
 * Home menu list that, once loaded with a TelteVexMenuViewModel as its data context, has that view
 * model refresh its startup, modifier key, sticky key and filter key items and sync the keyboard
 * layout, then awaits its asynchronous initialization. Enter on key down and Space on preview key
 * down both trigger the selected item.
 */
using System.Windows;
using System.Windows.Input;

namespace App.Menus
{
    /// <summary>
    /// Represents the home menu list view that refreshes its items when loaded.
    /// </summary>
    /// <seealso cref="CommonLib.Views.BaseMenuListView" />
    public sealed class AsyncMenuListView : CommonLib.Views.BaseMenuListView
    {
        public AsyncMenuListView()
        {
        }
        private TelteVexMenuViewModel? ViewModel => DataContext as TelteVexMenuViewModel;
        protected override async void OnListViewLoaded(object sender, RoutedEventArgs e)
        {
            // Returning here also skips the base load handler, so nothing loads when the data
            // context is another type.
            if (ViewModel is null)
            {
                return;
            }
            base.OnListViewLoaded(sender, e);
            ViewModel.RefreshStartupItem();
            ViewModel.RefreshModifierKeysItem();
            ViewModel.SyncKeyboardLayout();
            ViewModel.RefreshStickyKeysItem();
            ViewModel.RefreshFilterKeysItem();
            // Initialization starts only after the synchronous refreshes above have run.
            await ViewModel.InitializeAsync();
        }
        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);
            if (e.Key == Key.Enter)
            {
                ViewModel?.TriggerSelectedItem();
            }
        }
        protected override void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            base.OnPreviewKeyDown(sender, e);
            // Space is caught in the tunneling preview handler, which WPF raises before the
            // focused child element gets the key.
            if (e.Key == Key.Space)
            {
                ViewModel?.TriggerSelectedItem();
            }
        }
    }
}
