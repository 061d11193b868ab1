using CommonLib.Views;
using System.Windows.Controls;
using System.Windows.Input;
namespace App.Shell
{
    /// <summary>
    /// Menu list view of the translator menu.
    /// </summary>
    public sealed class MenuListView : BaseMenuListView
{
#region Constructor

public MenuListView()
{
// The base constructor has loaded the list's view from CommonLib.
Loaded += OnLoaded;
Unloaded += OnUnloaded;
}

#endregion

#region Properties

/// <summary>
/// Null unless DataContext is a TranslatorMenuViewModel, in which case Enter and Escape do nothing.
/// </summary>
private TranslatorMenuViewModel ViewModel => DataContext as TranslatorMenuViewModel;
#endregion

#region Events

/// <summary>
/// Attached on Loaded and detached on Unloaded, so reloading never leaves two handlers per key.
/// </summary>
private void OnLoaded(object sender, System.Windows.RoutedEventArgs e) => KeyDown += OnKeyDown;

private void OnUnloaded(object sender, System.Windows.RoutedEventArgs e) => KeyDown -= OnKeyDown;

protected override void OnKeyDown(object sender, KeyEventArgs e)
{
switch (e.Key)
{
case Key.Enter: ViewModel?.TriggerSelectedItem();break;
case Key.Escape: ViewModel?.CloseDialogAsync();break;
}
}

#endregion
}
}
