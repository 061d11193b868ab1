/*
 * A menu list view that passes Enter and Space to its AddInCheckMenuViewModel's
 * TriggerSelectedItem and calls that view model's CheckAddIns when the list loads. With any other
 * DataContext, these calls are skipped.
 */
using System.Windows;
using System.Windows.Input;

namespace App.Menus
{
    public sealed class VoiceSelectorView : CommonLib.Views.BaseMenuListView
    {
        public VoiceSelectorView()
        {
        }
        /// <summary>
        /// Null when the DataContext is not a AddInCheckMenuViewModel, hence the null-conditional
        /// calls.
        /// </summary>
        private AddInCheckMenuViewModel ViewModel
        {
            get
            {
                return DataContext as AddInCheckMenuViewModel;
            }
        }
        protected override void OnKeyDown(object sender, KeyEventArgs e)
        {
            base.OnKeyDown(sender, e);
            switch (e.Key)
            {
                case Key.Enter:
                    ViewModel?.TriggerSelectedItem();
                    return;
            }
        }
        protected override void OnPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            base.OnPreviewKeyDown(sender, e);
            switch (e.Key)
            {
                // Space is caught in the tunnelling preview phase, before child elements handle
                // the key, while Enter waits for OnKeyDown.
                case Key.Space:
                    ViewModel?.TriggerSelectedItem();
                    return;
            }
        }
        protected override void OnListViewLoaded(object sender, RoutedEventArgs e)
        {
            // Called before the base handler, so the add-in check runs ahead of the base list
            // setup.
            ViewModel?.CheckAddIns();
            base.OnListViewLoaded(sender, e);
        }
    }
}
