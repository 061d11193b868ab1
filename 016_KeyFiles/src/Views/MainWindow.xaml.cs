/*
 * Code-behind for the main window. Once a MainWindowViewModel becomes its data context, it starts
 * that view model's initialization a single time and forwards each window activation to it.
 */
using KeyFiles.ViewModels;
using System;
using System.Windows;

namespace KeyFiles.Views
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Set before the await so later data-context changes neither re-subscribe Activated nor
        /// initialize again.
        /// </summary>
        private bool _isInitialized;

        public MainWindow()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Null when DataContext is null or of another type.
        /// </summary>
        private MainWindowViewModel ViewModel => DataContext as MainWindowViewModel;

        private async void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel == null)
            {
                return;
            }

            if (_isInitialized)
            {
                return;
            }

            _isInitialized = true;
            // Subscribed only once a MainWindowViewModel is present, so activations before that
            // are not forwarded.
            Activated += OnActivated;
            await ViewModel.InitializeAsync();
        }

        private void OnActivated(object sender, EventArgs e)
        {
            ViewModel?.MainWindowActivated();
        }
    }
}
