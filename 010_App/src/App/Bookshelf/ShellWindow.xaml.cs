/*
 * Wires the main window once a MainWindowViewModel becomes its data context. It subscribes to
 * window activation and navigation events, then loads tabs and search suggestions. On each
 * navigation the new view model is placed in a ContentControl at the front of rootGrid, replacing
 * the previous first child.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Extensions.DependencyInjection;
using CommonLib.Services.Interfaces;
using CommonLib.Models;

namespace App.Bookshelf
{
    /// <summary>
    /// Interaction logic for ShellWindow.xaml
    /// </summary>
    public sealed partial class ShellWindow : Window
    {

        #region << Constructors >>
        public ShellWindow()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }
        #endregion

        #region << Variables >>
        /// <summary>
        /// Stays true after the first setup, so later DataContext changes neither add the handlers
        /// again nor reload data.
        /// </summary>
        private bool _isLoaded = false;
        #endregion

        #region << Properties >>
        private MainWindowViewModel? ViewModel
        {
            get
            {
                // This is null when DataContext is of any other type, so OnDataContextChanged
                // ignores that change.
                return DataContext as MainWindowViewModel;
            }
        }

        #endregion

        #region << Methods >>
        private async void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (ViewModel != null)
            {
                if (!_isLoaded)
                {
                    _isLoaded = true;
                    Activated += OnWindowActivated;

                    // Subscribe navigation event
                    var navigationService = ReaderApplication.Host.Services.GetRequiredService<INavigationService>();
                    navigationService.OnNavigationEvent += OnNavigationEvent;

                    // Load initial data
                    ViewModel.LoadTabs();
                    ViewModel.LoadSearchSuggestions();
                }
            }
        }

        private void OnWindowActivated(object? sender, EventArgs e)
        {
            // Forwards every activation of the window, not only the first one.
            ViewModel?.MainWindowActivated();
        }

        private void OnNavigationEvent(object? sender, NavigationContext e)
        {
            // Insert the UserControl into the Grid
            ContentControl contentPanel = new ContentControl
            {
                Content = e.ViewModel,
                Focusable = false // Prevent focus on the UC container.
            };

            // Insert the view control into the main view
            rootGrid.Children.Insert(0, contentPanel);

            // Remove the previous UC view container
            if (rootGrid.Children.Count > 1)
            {
                // After Insert(0), the former first child is at index 1, so removing it swaps the
                // views. On the first navigation into an empty grid the count is 1 and nothing is
                // removed.
                rootGrid.Children.RemoveAt(1);
            }
        }
        #endregion
    }
}
