/*
 * Window that starts the licensing check once a LicensedMainViewModel arrives as data context,
 * then reports each activation to it.
 */
using System;
using System.Windows;

namespace App.GraphSettings;

public sealed partial class MainWindow2 : Window
{
    private bool licensingStarted;

    public MainWindow2()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
    }

    private LicensedMainViewModel ViewModel => this.DataContext as LicensedMainViewModel;

    private async void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (ViewModel == null || licensingStarted) return;
        // Set first so later context changes neither restart licensing nor add a second Activated
        // handler.
        licensingStarted = true;
        Activated += OnActivated;
        ViewModel.StartLicensingCheck();
    }

    private void OnActivated(object sender, EventArgs e)
    {
        ViewModel?.MainWindowActivated();
    }
}
