/*
 * Hosts the current navigation target inside ContentGrid. The first time a MainWindowViewModel
 * arrives as DataContext, it subscribes to window activation and navigation events and activates
 * that view model. Each navigation swaps the grid content for the new view model, and closing the
 * window detaches those handlers.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;
using CommonLib.Helpers;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;

namespace App.Shell
{
    public sealed partial class MainWindow : Window
    {
        /// <summary>
        /// Set once, so repeated DataContext changes do not subscribe twice; OnClosed also reads it
        /// to detach only what was attached.
        /// </summary>
        bool _isInitialized = false;

        public MainWindow()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;

        }

        MainWindowViewModel ViewModel => DataContext as MainWindowViewModel;

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A cleared DataContext, or one of another type, makes ViewModel null and is ignored.
            if (ViewModel == null) return;

            if (_isInitialized == false)
            {
                NLogger.Info("zipViewerView draws the view for the data context !!", "MainWindow.OnDataContextChanged", 36);

                _isInitialized = true;

                Activated += OnActivated;
                StartupApplication.Host.Services.GetRequiredService<INavigationService>().OnNavigationEvent += OnNavigationEvent;
                ViewModel.Activate();
            }
        }

        void OnNavigationEvent(object sender, NavigationContext e)
        {
            NLogger.Debug($"ConfigurableMenuView received event with DataContext {e.NavigationType}- {e.ViewModel.GetType().Name}", "MainWindow.OnDataContextChanged", 47);

            // Focusable false keeps the wrapper itself out of keyboard focus.
            var contentControl = new ContentControl() { Content = e.ViewModel, Focusable = false };

            // The new content goes in front, so the previous child moves to index 1 and is
            // removed: [A] becomes [B, A] and then [B].
            ContentGrid.Children.Insert(0, contentControl);

            if (ContentGrid.Children.Count > 1)
                ContentGrid.Children.RemoveAt(1);
        }

        void OnActivated(object sender, EventArgs e)
        {
            // Loaded priority defers the notification until the dispatcher has processed
            // higher-priority work; the null check covers a DataContext cleared meanwhile.
            DispatcherHelper.Dispatcher.BeginInvoke(new Action(NotifyMainWindowActivated), DispatcherPriority.Loaded);
        }

        protected override void OnClosed(EventArgs e)
        {
            DataContextChanged -= OnDataContextChanged;

            if (_isInitialized == true)
            {
                Activated -= OnActivated;
                StartupApplication.Host.Services.GetRequiredService<INavigationService>().OnNavigationEvent -= OnNavigationEvent;
            }

            base.OnClosed(e);
        }

        void NotifyMainWindowActivated() => ViewModel?.MainWindowActivated();
    }
}
