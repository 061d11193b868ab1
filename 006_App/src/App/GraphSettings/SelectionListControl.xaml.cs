/*
 * Keyboard handling for a selection list bound to a GraphSettingsMenuViewModel: Space triggers
 * checkable items, Return triggers the selected item and Escape closes the dialog. Key handlers
 * are attached on Loaded and detached on Unloaded, so reloading the control does not subscribe
 * them twice.
 */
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

public sealed partial class
  SelectionListControl : UserControl
{
    public  SelectionListControl()
    {
        InitializeComponent();
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    /// <summary>
    /// Null when DataContext is missing or of another type, so each handler checks it first.
    /// </summary>
    private GraphSettingsMenuViewModel ViewModel => DataContext as GraphSettingsMenuViewModel;

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        KeyDown += OnKeyDown;
        PreviewKeyDown += OnPreviewKeyDown;
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        KeyDown -= OnKeyDown;
        PreviewKeyDown -= OnPreviewKeyDown;
    }

    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (ViewModel == null)
            return;
        // Handled in the tunnelling preview phase, so this control sees Space before its
        // descendants do; non-checkable items get no Space action.
        if (e.Key == Key.Space && ViewModel.IsSelectedItemCheckable())
            ViewModel.TriggerSelectedItem();
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (ViewModel == null)
            return;
        switch (e.Key)
        {
            // Return and Escape use the bubbling event, so they act only if a child has not
            // already marked the key handled.
            case Key.Return:
                ViewModel.TriggerSelectedItem();
                break;
            case Key.Escape:
                ViewModel.CloseDialogAsync();
                break;
        }
    }
}
