using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Key = System.Windows.Input.Key;

#nullable disable
namespace App.GraphSettings;

public sealed class
  SelectionListControl : UserControl, IComponentConnector
{
    internal ContentControl LeftContent;
    internal ContentControl RightContent;
    private bool _contentLoaded;

    public  SelectionListControl()
    {
        InitializeComponent();
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    private GraphSettingsMenuViewModel ViewModel => DataContext as GraphSettingsMenuViewModel;

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        KeyDown += OnKeyDown;
        PreviewKeyDown += OnPreviewKeyDown;
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        Loaded -= OnLoaded;
        Unloaded -= OnUnloaded;
        KeyDown -= OnKeyDown;
        PreviewKeyDown -= OnPreviewKeyDown;
    }

    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (ViewModel == null)
            return;
        if (e.Key == Key.Space && ViewModel.IsSelectedItemCheckable())
            ViewModel.TriggerSelectedItem();
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (ViewModel == null)
            return;
        switch (e.Key)
        {
            case Key.Return:
                ViewModel.TriggerSelectedItem();
                break;
            case Key.Escape:
                ViewModel.CloseDialogAsync();
                break;
        }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "10.0.11.0")]
    public void InitializeComponent()
    {
        if (_contentLoaded)
            return;
        _contentLoaded = true;
        Uri resourceLocator =
            new Uri(ResourceStrings.GetString(-1188425935), UriKind.Relative);
        Application.LoadComponent(this, resourceLocator);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "10.0.11.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
        switch (connectionId)
        {
            case 1:
                LeftContent = (ContentControl) target;
                break;
            case 2:
                RightContent = (ContentControl) target;
                break;
            default:
                _contentLoaded = true;
                break;
        }
    }
}
