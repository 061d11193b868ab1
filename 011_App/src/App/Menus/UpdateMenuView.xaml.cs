/*
 * Code-behind that wires the select and check buttons and the notes panel to a
 * KeyboardLayoutMenuViewModel taken from DataContext. It subscribes on Loaded and unsubscribes on
 * Unloaded, so handlers are not added twice when the control is loaded again.
 */
namespace App.Menus
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using CommonLib.Helpers;

    public sealed partial class UpdateMenuView : UserControl
    {
        /// <summary>
        /// The as-cast gives null when DataContext is another type or unset, so every caller uses a
        /// null-conditional call.
        /// </summary>
        private KeyboardLayoutMenuViewModel ViewModel => base.DataContext as KeyboardLayoutMenuViewModel;

        public UpdateMenuView()
        {
            InitializeComponent();
            base.Loaded += OnLoaded;
            base.Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            SelectButton.Click += OnSelectClick;
            CheckButton.Click += OnCheckClick;
            NotesPanel.Loaded += OnNotesPanelLoaded;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            SelectButton.Click -= OnSelectClick;
            CheckButton.Click -= OnCheckClick;
            NotesPanel.Loaded -= OnNotesPanelLoaded;
        }

        private void OnSelectClick(object sender, RoutedEventArgs e)
        {
            ViewModel?.TriggerSelectedItem();
        }

        private void OnCheckClick(object sender, RoutedEventArgs e)
        {
            ViewModel?.Cancel();
        }

        private void OnNotesPanelLoaded(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues the focus call on the dispatcher instead of running it inside the
            // Loaded handler.
            DispatcherHelper.Dispatcher.BeginInvoke((Action)delegate
            {
                ViewModel?.FocusCurrentLayout();
            });
        }
    }
}
