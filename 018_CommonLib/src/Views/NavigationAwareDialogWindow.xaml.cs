/*
 * Hosts a dialog whose shown view is swapped by navigation events from its view model. Setting a
 * non-null DataContext subscribes the window to the view model's navigation event, and closing
 * unsubscribes it and then calls the view model's Closing before base cleanup.
 */
using System.Windows;
using System.Windows.Controls;

using CommonLib.Models;
using CommonLib.ViewModels;

namespace CommonLib.Views;

/// <summary>
/// Interaction logic for NavigationAwareDialogWindow.xaml
/// </summary>
public partial class NavigationAwareDialogWindow : Window
{
    public NavigationAwareDialogWindow()
    {
        this.InitializeComponent();
        this.DataContextChanged += this.NavigationAwareDialogWindow_DataContextChanged;
    }

    public new NavigationAwareDialogWindowViewModel DataContext
    {
        get => (NavigationAwareDialogWindowViewModel)base.DataContext;
        set => base.DataContext = value;
    }

    private void NavigationAwareDialogWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (this.DataContext == null)
            return;

        this.DataContext.OnDialogNavigationEvent += this.OnDialogNavigationEvent;
    }

    protected override void OnClosed(EventArgs e)
    {
        if (this.DataContext != null)
            this.DataContext.OnDialogNavigationEvent -= this.OnDialogNavigationEvent;

        this.DataContext?.Closing();

        base.OnClosed(e);
    }

    private void OnDialogNavigationEvent(object sender, NavigationContext navigation)
    {
        // Content is the panel named in the XAML. Inserting first and then removing index 1
        // replaces the front view, so children [A] become [B, A] and then [B].
        this.Content.Children.Insert(0, new ContentControl { Content = navigation.ViewModel, Focusable = false });

        if (this.Content.Children.Count <= 1)
            return;

        this.Content.Children.RemoveAt(1);
    }
}
