/*
 * A menu list view that turns key presses into view-model actions: Tab triggers the selected item
 * and Return confirms, both through the DataContext read as a VoiceSelectionViewModel, while
 * repeated key events skip this handling and go straight to the base class.
 */
using CommonLib.Views;
using System.Windows.Input;

namespace App.Menus
{
    public sealed class SelectableMenuView : BaseMenuListView
    {
        /// <summary>
        /// Initializes a new instance of the SelectableMenuView class.
        /// </summary>
        public SelectableMenuView()
        {
        }
        
        public VoiceSelectionViewModel GetViewModel()
        {
            // The as-cast yields null when DataContext is unset or of another type, which is why
            // the key handlers call through it with ?.
            return DataContext as VoiceSelectionViewModel;

        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Holding a key raises repeat events, and only the first press acts, so holding Return
            // confirms once.
            if (e.IsRepeat)
            {
                base.OnKeyDown(e);
                return;
            }

            switch (e.Key)
            {
                case Key.Tab:
                    // Setting Handled stops the routed event from reaching ancestor handlers that
                    // ignore handled events.
                    e.Handled = true;
                    GetViewModel()?.TriggerSelectedItem();
                    break;
                case Key.Return:
                    e.Handled = true;
                    GetViewModel()?.Confirm();
                    break;
            }

            // The base handler still runs for every key, including Tab and Return after they were
            // handled here.
            base.OnKeyDown(e);
        }
    }
}
