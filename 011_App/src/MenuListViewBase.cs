/*
 * Focuses the first item of a menu list: when a menu view model becomes the data context it gets a
 * focus command and a queued initial focus, and on load the list is focused again and its input
 * handlers are attached.
 */
using CommonLib.Utils;
using System.Windows;
using CommonLib.ViewModels;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Views;

public abstract class MenuListViewBase : BaseMenuListView
{
    protected MenuListViewBase()
    {
    }

    /// <summary>
    /// Null when the data context is not a menu view model, which skips the setup below.
    /// </summary>
    private AbstractBaseMenuViewModel viewModel => DataContext as AbstractBaseMenuViewModel;

    /// <summary>
    ///     Method is invoked whenever data context change and is used to set commands that need to be setup prior to
    ///     OnListViewLoaded being called
    /// </summary>
    protected override async void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (viewModel != null)
        {
            var menuListFocus = new MenuListFocus(0, false);
            // A null command parameter falls back to focusing the first item.
            viewModel.ListItemsFocusCommand = new DelegateCommand(o => FocusListViewItems(o ?? menuListFocus));

            // Queued on the dispatcher so focus is set after the current work completes.
            await DispatcherHelper.Dispatcher.BeginInvoke(
                () => { FocusListViewItems(menuListFocus); });
        }
    }

    protected override void OnListViewLoaded(object sender, RoutedEventArgs e)
    {
        var menuListFocus = new MenuListFocus(0, false);
        FocusListViewItems(menuListFocus);

        MouseDoubleClick += OnMouseDoubleClick;
        KeyUp += OnKeyUp;
        KeyDown += OnKeyDown;
        SelectionChanged += OnSelectionChanged;
        PreviewTextInput += OnPreviewTextInput;
        PreviewKeyDown += OnPreviewKeyDown;
    }
}
